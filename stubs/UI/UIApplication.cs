// Stand-in of the Revit API (Autodesk.Revit.UI): the application, the active document and its selection, and external commands.
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
  public class UIApplication
  {
    public UIApplication(ApplicationServices.Application application) { Application = application; }

    public ApplicationServices.Application Application { get; }
    public UIDocument ActiveUIDocument { get; private set; }

    /// <summary>Opens the model file and makes it the active document.</summary>
    public UIDocument OpenAndActivateDocument(string fileName)
    {
      return ActiveUIDocument = new UIDocument(Application.OpenDocumentFile(fileName));
    }
  }

  public class UIDocument
  {
    public UIDocument(Document document) { Document = document; }

    public Document Document { get; }
    public Selection.Selection Selection { get; } = new Selection.Selection();
  }

  public enum Result { Failed = -1, Succeeded = 0, Cancelled = 1 }

  public class ExternalCommandData
  {
    public ExternalCommandData(UIApplication application) { Application = application; }

    public UIApplication Application { get; }
    public IDictionary<string, string> JournalData { get; } = new Dictionary<string, string>();
  }

  public interface IExternalApplication
  {
    Result OnStartup(UIControlledApplication application);
    Result OnShutdown(UIControlledApplication application);
  }

  public interface IExternalCommand
  {
    Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
  }
}

namespace Autodesk.Revit.UI.Selection
{
  public class Selection
  {
    private List<ElementId> ids = new List<ElementId>();

    public ICollection<ElementId> GetElementIds() { return ids.ToList(); }
    public void SetElementIds(ICollection<ElementId> elementIds) { ids = elementIds.ToList(); }

    /// <summary>There is no user to pick in the stand-in: every pick ends as if Esc was pressed.</summary>
    public Reference PickObject(ObjectType objectType, ISelectionFilter selectionFilter, string statusPrompt)
    {
      throw new Exceptions.OperationCanceledException();
    }
  }

  public enum ObjectType { Nothing, Element, PointOnElement, Edge, Face, LinkedElement, Subelement }

  public interface ISelectionFilter
  {
    bool AllowElement(Element elem);
  }
}

namespace Autodesk.Revit.Exceptions
{
  public class OperationCanceledException : System.Exception { }
}
