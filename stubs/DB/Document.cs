// Stand-in of the Revit API (Autodesk.Revit.DB.Document): the elements of one model file, changed inside transactions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;

namespace Autodesk.Revit.DB
{
  public class Document
  {
    internal readonly SortedDictionary<int, Element> elements = new SortedDictionary<int, Element>();
    /// <summary>How to undo each change since the open transaction started, oldest first.</summary>
    internal readonly List<Action> undoLog = new List<Action>();
    internal Transaction transaction;
    private Units units = new Units();

    internal Document(ApplicationServices.Application application, string pathName)
    {
      Application = application;
      PathName = pathName;
    }

    public ApplicationServices.Application Application { get; }
    public string PathName { get; private set; }
    public string Title => Path.GetFileNameWithoutExtension(PathName);
    public Settings Settings { get; } = new Settings();
    public BindingMap ParameterBindings => parameterBindings ?? (parameterBindings = new BindingMap(this));
    private BindingMap parameterBindings;
    public bool IsModifiable => transaction != null;

    public Units GetUnits() { return units; }

    /// <summary>Null when there is no element with that id.</summary>
    public Element GetElement(ElementId id)
    {
      return id != null && elements.TryGetValue(id.IntegerValue, out Element e) ? e : null;
    }

    public Element GetElement(string uniqueId) { return elements.Values.FirstOrDefault(e => e.UniqueId == uniqueId); }

    /// <summary>Deletes the element and the elements it hosts; returns the ids of all deleted.</summary>
    public ICollection<ElementId> Delete(ElementId elementId)
    {
      Element element = GetElement(elementId);
      if (element == null) throw new ArgumentException("The element does not exist in the document.", nameof(elementId));
      var deleted = new List<ElementId>();
      foreach (ElementId hosted in elements.Values.Where(e => e.Ref("host") == elementId).Select(e => e.Id).ToList())
      {
        if (GetElement(hosted) != null) deleted.AddRange(Delete(hosted));
      }
      Changed(() => elements[element.Id.IntegerValue] = element);
      elements.Remove(elementId.IntegerValue);
      deleted.Insert(0, elementId);
      return deleted;
    }

    public ICollection<ElementId> Delete(ICollection<ElementId> elementIds)
    {
      return elementIds.Where(id => GetElement(id) != null).SelectMany(Delete).ToList();
    }

    /// <summary>Nothing is derived from other elements in the stand-in, so there is nothing to update.</summary>
    public void Regenerate()
    {
    }

    public Room GetRoomAtPoint(XYZ point) { return elements.Values.OfType<Room>().FirstOrDefault(r => r.Contains(point)); }
    public Room GetRoomAtPoint(XYZ point, Phase phase) { return GetRoomAtPoint(point); }
    public Space GetSpaceAtPoint(XYZ point) { return elements.Values.OfType<Space>().FirstOrDefault(s => s.Contains(point)); }
    public Space GetSpaceAtPoint(XYZ point, Phase phase) { return GetSpaceAtPoint(point); }

    /// <summary>Writes the model file; the document then has that path.</summary>
    public void SaveAs(string filepath)
    {
      if (transaction != null) throw new InvalidOperationException("The document cannot be saved while a transaction is open.");
      ModelFile.Save(this, filepath);
      PathName = filepath;
    }

    /// <summary>Records how to undo a change; a change needs an open transaction.</summary>
    internal void Changed(Action undo)
    {
      if (transaction == null) throw new InvalidOperationException("The document cannot be modified: no transaction is open.");
      undoLog.Add(undo);
    }

    internal void UndoTo(int mark)
    {
      for (int i = undoLog.Count - 1; i >= mark; i--) undoLog[i]();
      undoLog.RemoveRange(mark, undoLog.Count - mark);
    }
  }
}
