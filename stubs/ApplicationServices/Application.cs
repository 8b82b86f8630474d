// Stand-in of the Revit API (Autodesk.Revit.ApplicationServices.Application): opens model files as Revit opens projects.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.ApplicationServices
{
  public class Application
  {
    /// <summary>Curves shorter than this, in feet, are too short to be made.</summary>
    public double ShortCurveTolerance => 1.0 / 256;

    public Creation.Application Create { get; } = new Creation.Application();

    /// <summary>The path of the shared parameter file.</summary>
    public string SharedParametersFilename { get; set; } = "";

    /// <summary>The shared parameter file named by SharedParametersFilename; null when it names no file.</summary>
    public DefinitionFile OpenSharedParameterFile()
    {
      return System.IO.File.Exists(SharedParametersFilename) ? new DefinitionFile(SharedParametersFilename) : null;
    }

    /// <summary>Reads the stand-in's model file (README.md, "Model file").</summary>
    public Document OpenDocumentFile(string fileName) { return ModelFile.Open(this, fileName); }
  }
}

namespace Autodesk.Revit.Creation
{
  public class Application
  {
    public Options NewGeometryOptions() { return new Options(); }
  }
}
