using System.IO;
using System.Linq;

namespace MeldaBex.Utilities
{
  public static class StringUtils
  {
    /// <summary>
    /// Replaces the characters a file name can't hold with '_'. Sub-folder separators stay.
    /// </summary>
    public static string PrepareFileName(string fileName)
    {
      if (string.IsNullOrEmpty(fileName))
      {
        return fileName;
      }
      char[] invalid = Path.GetInvalidFileNameChars().Concat(new[] { ':', '*', '?', '"', '<', '>', '|' }).ToArray();
      return new string(fileName.Select(c => c == '\\' || c == '/' || !invalid.Contains(c) ? c : '_').ToArray());
    }
  }
}
