using System.IO;

namespace MeldaBex.Utilities
{
  public static class InputOutputUtilities
  {
    public static bool FileExists(string path)
    {
      return !string.IsNullOrEmpty(path) && File.Exists(path);
    }

    /// <summary>
    /// Creates the folder and its parents unless it is there already.
    /// </summary>
    public static void CreateDirectory(string path)
    {
      Directory.CreateDirectory(path);
    }

    /// <summary>
    /// Deletes the file when it exists. Returns false when it is still there afterwards.
    /// </summary>
    public static bool DeleteFile(string path)
    {
      try
      {
        if (FileExists(path))
        {
          File.Delete(path);
        }
        return !FileExists(path);
      }
      catch
      {
        return false;
      }
    }
  }
}
