// Stand-in of the Revit API (Autodesk.Revit.DB elements): elements as the model file gives them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace Autodesk.Revit.DB
{
  public class Element
  {
    internal readonly List<Parameter> parameters = new List<Parameter>();
    internal readonly List<Solid> solids = new List<Solid>();
    internal readonly Dictionary<Guid, Entity> entities = new Dictionary<Guid, Entity>();
    /// <summary>Ids of related elements by role: type, host, level, family, zone, assembly, group.</summary>
    internal readonly Dictionary<string, ElementId> refs = new Dictionary<string, ElementId>();
    /// <summary>Ids of the elements whose solids cut this one, and of the instances whose voids cut it.</summary>
    internal readonly List<ElementId> cutBy = new List<ElementId>(), voidCutBy = new List<ElementId>();

    public ElementId Id { get; internal set; }
    public string UniqueId { get; internal set; }
    public Document Document { get; internal set; }
    public Category Category { get; internal set; }
    internal string name;
    public string Name
    {
      get => name;
      set
      {
        string old = name;
        Document.Changed(() => name = old);
        name = value;
      }
    }
    public Location Location { get; internal set; }

    internal ElementId Ref(string role) { return refs.TryGetValue(role, out ElementId id) ? id : ElementId.InvalidElementId; }
    internal Element RefElement(string role) { return Document.GetElement(Ref(role)); }

    public ElementId LevelId => Ref("level");
    public ElementId AssemblyInstanceId => Ref("assembly");
    public ElementId GroupId => Ref("group");
    public ElementId GetTypeId() { return Ref("type"); }

    public ParameterSet Parameters => new ParameterSet(parameters);
    public IList<Parameter> GetParameters(string name) { return parameters.Where(p => p.Definition.Name == name).ToList(); }
    public Parameter LookupParameter(string name) { return parameters.FirstOrDefault(p => p.Definition.Name == name); }
    public Parameter get_Parameter(BuiltInParameter parameterId)
    {
      return parameters.FirstOrDefault(p => ((InternalDefinition)p.Definition).BuiltInParameter == parameterId);
    }

    /// <summary>The element's solids: those of the model file, or for a wall those its location, width and height give.</summary>
    internal virtual List<Solid> Solids => solids;

    public GeometryElement get_Geometry(Options options) { return new GeometryElement(Solids); }

    /// <summary>The face of the element's current geometry the reference names; null when there is none.</summary>
    public GeometryObject GetGeometryObjectFromReference(Reference reference)
    {
      return Solids.SelectMany(s => s.Faces.Cast<Face>()).FirstOrDefault(f => f.referenceKey != null && f.referenceKey == reference.key);
    }

    /// <summary>The box around the element's solids; null when it has none.</summary>
    public BoundingBoxXYZ get_BoundingBox(View view)
    {
      var points = Solids.SelectMany(s => s.FaceLoops).SelectMany(l => l).ToList();
      if (points.Count == 0) return null;
      return new BoundingBoxXYZ
      {
        Min = new XYZ(points.Min(p => p.X), points.Min(p => p.Y), points.Min(p => p.Z)),
        Max = new XYZ(points.Max(p => p.X), points.Max(p => p.Y), points.Max(p => p.Z)),
      };
    }

    /// <summary>A copy of the entity stored under the schema, or an invalid entity.</summary>
    public Entity GetEntity(Schema schema)
    {
      return entities.TryGetValue(schema.GUID, out Entity e) ? new Entity(e) : new Entity();
    }

    public void SetEntity(Entity entity)
    {
      Guid guid = entity.Schema.GUID;
      RestoreEntityOnUndo(guid);
      entities[guid] = new Entity(entity);
    }

    public bool DeleteEntity(Schema schema)
    {
      if (!entities.ContainsKey(schema.GUID)) return false;
      RestoreEntityOnUndo(schema.GUID);
      entities.Remove(schema.GUID);
      return true;
    }

    private void RestoreEntityOnUndo(Guid guid)
    {
      bool had = entities.TryGetValue(guid, out Entity old);
      Document.Changed(() => { if (had) entities[guid] = old; else entities.Remove(guid); });
    }
  }

  public class ParameterSet : IEnumerable
  {
    private readonly List<Parameter> list;
    internal ParameterSet(IEnumerable<Parameter> parameters) { list = parameters.ToList(); }
    public int Size => list.Count;
    public bool IsEmpty => list.Count == 0;
    public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
  }

  public class ElementSet : IEnumerable
  {
    private readonly List<Element> list = new List<Element>();

    /// <summary>False when the element is in the set already.</summary>
    public bool Insert(Element element)
    {
      if (Contains(element)) return false;
      list.Add(element);
      return true;
    }

    public bool Contains(Element element) { return list.Any(e => e.Id == element.Id); }
    public int Size => list.Count;
    public bool IsEmpty => list.Count == 0;
    public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
  }

  public class ElementType : Element
  {
    /// <summary>A copy of the type under a new name, with its parameters (and layers), added to the document.</summary>
    public ElementType Duplicate(string name)
    {
      var copy = (ElementType)Activator.CreateInstance(GetType(), true);
      copy.Id = new ElementId(Document.elements.Keys.Max() + 1);
      copy.UniqueId = Guid.NewGuid().ToString();
      copy.Document = Document;
      copy.Category = Category;
      copy.name = name;
      foreach (var r in refs) copy.refs[r.Key] = r.Value;
      foreach (Parameter p in parameters)
        copy.parameters.Add(new Parameter(copy, (InternalDefinition)p.Definition, p.StorageType, p.IsReadOnly, p.IsShared, p.Id, p.value));
      if (this is HostObjAttributes host) ((HostObjAttributes)copy).structure = host.structure?.Copy();
      Document.Changed(() => Document.elements.Remove(copy.Id.IntegerValue));
      Document.elements[copy.Id.IntegerValue] = copy;
      return copy;
    }
  }
  public class Family : Element { }
  public class Material : Element { }
  public class Phase : Element { }
  public class View : Element { }

  public class FamilySymbol : ElementType
  {
    public Family Family => RefElement("family") as Family;
    public string FamilyName => Family?.Name;
  }

  public class Level : Element
  {
    public double Elevation { get; internal set; }
    public double ProjectElevation => Elevation;
  }

  public class Opening : Element
  {
    internal IList<XYZ> rect;
    public Element Host => RefElement("host");
    public bool IsRectBoundary => rect != null;
    /// <summary>The two opposite corners of a rectangular opening.</summary>
    public IList<XYZ> BoundaryRect => rect;
    internal IList<XYZ> boundary;
    /// <summary>The closed polygon of a non-rectangular opening; null for a rectangular one.</summary>
    public CurveArray BoundaryCurves
    {
      get
      {
        if (boundary == null) return null;
        var curves = new CurveArray();
        for (int i = 0; i < boundary.Count; i++) curves.Append(Line.CreateBound(boundary[i], boundary[(i + 1) % boundary.Count]));
        return curves;
      }
    }
  }

  public class HostObject : Element
  {
    /// <summary>The ids of the family instances (and, if asked, openings) hosted by this element.</summary>
    public IList<ElementId> FindInserts(bool addRectOpenings, bool includeShadows, bool includeEmbeddedWalls, bool includeSharedEmbeddedInserts)
    {
      return Document.elements.Values
        .Where(e => (e is FamilyInstance || (addRectOpenings && e is Opening)) && e.Ref("host") == Id)
        .Select(e => e.Id).ToList();
    }
  }

  public class HostObjAttributes : ElementType
  {
    internal CompoundStructure structure;

    /// <summary>A copy of the type's layers; null when the type has none.</summary>
    public CompoundStructure GetCompoundStructure() { return structure?.Copy(); }

    public void SetCompoundStructure(CompoundStructure structure)
    {
      CompoundStructure old = this.structure;
      Document.Changed(() => this.structure = old);
      this.structure = structure.Copy();
    }
  }

  public class WallType : HostObjAttributes
  {
    public double Width => structure?.GetWidth() ?? 0;
    public WallKind Kind { get; internal set; } = WallKind.Basic;
  }

  public class Wall : HostObject
  {
    public WallType WallType => Document.GetElement(GetTypeId()) as WallType;
    public double Width => WallType?.Width ?? 0;
    public bool Flipped { get; internal set; }
    /// <summary>Whether the wall may join other walls at its start (0) and end (1).</summary>
    internal readonly bool[] joinAllowed = { true, true };

    internal override List<Solid> Solids => WallGeometry.Solids(this) ?? solids;

    /// <summary>Towards the wall's exterior: the right of its location line's direction, reversed when flipped.</summary>
    public XYZ Orientation
    {
      get
      {
        Curve c = (Location as LocationCurve).Curve;
        XYZ a = c.GetEndPoint(0), b = c.GetEndPoint(1);
        double dx = b.X - a.X, dy = b.Y - a.Y, len = Math.Sqrt(dx * dx + dy * dy), sign = Flipped ? -1 : 1;
        return new XYZ(sign * dy / len, -sign * dx / len, 0);
      }
    }
  }

  /// <summary>A model line: its location line is its curve.</summary>
  public class ModelCurve : Element
  {
    public Curve GeometryCurve => (Location as LocationCurve)?.Curve;
  }

  public class CeilingAndFloor : HostObject { }
  public class Floor : CeilingAndFloor { }
  public class RoofBase : HostObject { }
}
