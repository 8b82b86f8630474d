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
    public UIDocument(Document document) { Document = document; Selection = new Selection.Selection(document); }

    public Document Document { get; }
    public Selection.Selection Selection { get; }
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
    private readonly Document document;
    private List<ElementId> ids = new List<ElementId>();

    internal Selection(Document document) { this.document = document; }

    /// <summary>The user's picks, queued by the host; each PickObject takes from the front.</summary>
    public Queue<ElementId> Picks { get; } = new Queue<ElementId>();

    public ICollection<ElementId> GetElementIds() { return ids.ToList(); }
    public void SetElementIds(ICollection<ElementId> elementIds) { ids = elementIds.ToList(); }

    /// <summary>The next queued pick the filter allows (those it refuses are passed over); Esc once the queue is empty.</summary>
    public Reference PickObject(ObjectType objectType, ISelectionFilter selectionFilter, string statusPrompt)
    {
      while (Picks.Count > 0)
      {
        ElementId id = Picks.Dequeue();
        if (selectionFilter.AllowElement(document.GetElement(id)))
          return new Reference(id, null);
      }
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
