using System.Globalization;

namespace MeldaBex.Utilities
{
  public static class RegionUtils
  {
    /// <summary>
    /// The two-letter name of the current culture's region (e.g. "US"), or defaultName when the
    /// culture names no region.
    /// </summary>
    public static string GetRegionName(string defaultName)
    {
      try
      {
        return new RegionInfo(CultureInfo.CurrentCulture.Name).TwoLetterISORegionName;
      }
      catch
      {
        return defaultName;
      }
    }
  }
}
