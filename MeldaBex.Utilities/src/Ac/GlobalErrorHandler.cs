using System;

namespace Ac
{
  /// <summary>
  /// Keeps the time of the last failed serialisation.
  /// </summary>
  public static class GlobalErrorHandler
  {
    private static DateTime? _lastSerializationError;

    public static void SetLastSerializationError()
    {
      _lastSerializationError = DateTime.Now;
    }
  }
}
