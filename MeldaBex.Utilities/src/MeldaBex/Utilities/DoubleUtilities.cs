using System;

namespace MeldaBex.Utilities
{
  public static class DoubleUtilities
  {
    public const double Tolerance = 1e-6;

    public static bool IsDoublesEqual(this double a, double b)
    {
      return Math.Abs(a - b) <= Tolerance;
    }

    public static bool IsMoreOrEqual(this double a, double b)
    {
      return a > b || IsDoublesEqual(a, b);
    }

    public static bool IsLessOrEqual(this double a, double b)
    {
      return a < b || IsDoublesEqual(a, b);
    }
  }
}
