// Stand-in of the Revit API (Autodesk.Revit.ApplicationServices): only the members the parts call.
using System.Collections.Generic;

namespace Autodesk.Revit.ApplicationServices
{
  public class ControlledApplication
  {
    private Dictionary<string, string> libraryPaths = new Dictionary<string, string>();

    /// <summary>A copy of the library paths, by display name.</summary>
    public IDictionary<string, string> GetLibraryPaths()
    {
      return new Dictionary<string, string>(libraryPaths);
    }

    public void SetLibraryPaths(IDictionary<string, string> paths)
    {
      libraryPaths = new Dictionary<string, string>(paths);
    }
  }
}
