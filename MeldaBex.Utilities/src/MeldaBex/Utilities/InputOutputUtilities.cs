using System.IO;

namespace MeldaBex.Utilities
{
  public static class InputOutputUtilities
  {
    public static bool FileExists(string path)
    {
      return !string.IsNullOrEmpty(path) && File.Exists(path);
    }

    public static bool DirectoryExists(string path)
    {
      return !string.IsNullOrEmpty(path) && Directory.Exists(path);
    }

    /// <summary>
    /// True when the name can be a file name: not blank and without characters a file name cannot hold.
    /// </summary>
    public static bool ValidateFileName(string name)
    {
      return !string.IsNullOrWhiteSpace(name) && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0
        && name.IndexOfAny(new[] { '<', '>', ':', '"', '/', '\\', '|', '?', '*' }) < 0;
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
