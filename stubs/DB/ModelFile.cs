// Stand-in of the Revit API: reads and writes the stand-in's model file (plain XML, described in README.md, "Model file").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.DB
{
  internal static class ModelFile
  {
    private static readonly string[] Roles = { "type", "host", "level", "family", "zone", "assembly", "group" };
    private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    internal static Document Open(ApplicationServices.Application application, string path)
    {
      XElement root = XDocument.Load(path).Root;
      var doc = new Document(application, path);
      foreach (XElement f in root.Elements("Units").Elements("Format"))
      {
        doc.GetUnits().SetFormatOptions(Enum<UnitType>(f, "unitType"),
          new FormatOptions(Enum<DisplayUnitType>(f, "displayUnits"), Num(f, "accuracy") ?? 0));
      }
      foreach (XElement c in root.Elements("Categories").Elements("Category"))
      {
        doc.Settings.Categories.list.Add(new Category(Enum<BuiltInCategory>(c, "builtIn"), (string)c.Attribute("name"), (bool?)c.Attribute("allowsBoundParameters") ?? true));
      }
      foreach (XElement x in root.Elements("Element")) Add(doc, x);
      return doc;
    }

    private static void Add(Document doc, XElement x)
    {
      string cls = (string)x.Attribute("class") ?? "Element";
      Type type = typeof(Element).Assembly.GetTypes().FirstOrDefault(t => t.Name == cls && typeof(Element).IsAssignableFrom(t))
        ?? throw new FormatException("Unknown element class: " + cls);
      var e = (Element)Activator.CreateInstance(type, true);
      int id = (int)x.Attribute("id");
      e.Id = new ElementId(id);
      e.UniqueId = (string)x.Attribute("uniqueId") ?? "00000000-0000-0000-0000-000000000000-" + id.ToString("x8");
      e.Document = doc;
      e.name = (string)x.Attribute("name") ?? "";
      if (x.Attribute("category") != null) e.Category = doc.Settings.Categories[Enum<BuiltInCategory>(x, "category")];
      foreach (string role in Roles.Where(r => x.Attribute(r) != null)) e.refs[role] = new ElementId((int)x.Attribute(role));

      if (x.Element("Point") != null) e.Location = new LocationPoint(Points(x.Element("Point"))[0]) { element = e };
      if (x.Element("Curve") != null)
      {
        List<XYZ> ends = Points(x.Element("Curve"));
        e.Location = new LocationCurve(Line.CreateBound(ends[0], ends[1])) { element = e };
      }
      e.solids.AddRange(x.Elements("Solid").Select(ReadSolid));
      e.cutBy.AddRange(Ids(x, "cutBy"));
      e.voidCutBy.AddRange(Ids(x, "voidCutBy"));
      foreach (XElement p in x.Elements("Parameter")) e.parameters.Add(ReadParameter(e, p));
      foreach (XElement en in x.Elements("Entity")) ReadEntity(e, en);

      switch (e)
      {
        case Level level: level.Elevation = Num(x, "elevation") ?? 0; break;
        case Wall wall: wall.Flipped = (bool?)x.Attribute("flipped") ?? false; break;
        case Opening opening:
          opening.rect = x.Element("Rect") == null ? null : Points(x.Element("Rect"));
          opening.boundary = x.Element("Boundary") == null ? null : Points(x.Element("Boundary"));
          break;
        case HostObjAttributes hostType when x.Element("Layer") != null:
          List<XElement> layers = x.Elements("Layer").ToList();
          List<int> core = layers.Select((l, i) => (bool?)l.Attribute("core") == true ? i : -1).Where(i => i >= 0).ToList();
          hostType.structure = new CompoundStructure(layers.Select(l => new CompoundStructureLayer(Num(l, "width") ?? 0,
            l.Attribute("function") == null ? MaterialFunctionAssignment.None : Enum<MaterialFunctionAssignment>(l, "function"),
            new ElementId((int?)l.Attribute("material") ?? -1))), core.Count > 0 ? core.First() : -1, core.Count > 0 ? core.Last() : -1);
          break;
        case FamilyInstance fi:
          fi.FacingOrientation = x.Attribute("facing") == null ? null : ParsePoint((string)x.Attribute("facing"));
          fi.HandOrientation = x.Attribute("hand") == null ? null : ParsePoint((string)x.Attribute("hand"));
          if (x.Attribute("structuralMaterial") != null) fi.StructuralMaterialType = Enum<StructuralMaterialType>(x, "structuralMaterial");
          fi.calculationPoint = x.Element("CalculationPoint") == null ? null : Points(x.Element("CalculationPoint"))[0];
          fi.fromToPoints = x.Element("FromTo") == null ? null : Points(x.Element("FromTo"));
          if (x.Element("OriginalSolid") != null) fi.originalSolids = x.Elements("OriginalSolid").Select(ReadSolid).ToList();
          break;
      }
      if (e is WallType wt && x.Attribute("kind") != null) wt.Kind = Enum<WallKind>(x, "kind");
      doc.elements[id] = e;
    }

    private static Parameter ReadParameter(Element e, XElement p)
    {
      StorageType storage = Enum<StorageType>(p, "storage");
      UnitType unit = p.Attribute("unitType") == null ? UnitType.UT_Undefined : Enum<UnitType>(p, "unitType");
      BuiltInParameter builtIn = p.Attribute("builtIn") == null ? BuiltInParameter.INVALID : Enum<BuiltInParameter>(p, "builtIn");
      ParameterType kind = p.Attribute("parameterType") != null ? Enum<ParameterType>(p, "parameterType")
        : storage == StorageType.String ? ParameterType.Text : storage == StorageType.Integer ? ParameterType.Integer
        : storage != StorageType.Double ? ParameterType.Invalid
        : unit == UnitType.UT_Length ? ParameterType.Length : unit == UnitType.UT_Area ? ParameterType.Area
        : unit == UnitType.UT_Volume ? ParameterType.Volume : unit == UnitType.UT_Angle ? ParameterType.Angle : ParameterType.Number;
      ElementId id = builtIn != BuiltInParameter.INVALID ? new ElementId(builtIn) : new ElementId((int?)p.Attribute("id") ?? -1);
      object value = p.IsEmpty ? null : Parse(storage == StorageType.Double ? typeof(double) : storage == StorageType.Integer ? typeof(int)
        : storage == StorageType.ElementId ? typeof(ElementId) : typeof(string), p.Value);
      return new Parameter(e, new InternalDefinition((string)p.Attribute("name"), unit, kind, builtIn), storage,
        (bool?)p.Attribute("readOnly") ?? false, (bool?)p.Attribute("shared") ?? false, id, value);
    }

    /// <summary>A schema not yet known in the session is made from the entity's fields.</summary>
    private static void ReadEntity(Element e, XElement en)
    {
      Guid guid = new Guid((string)en.Attribute("schema"));
      Schema schema = Schema.Lookup(guid);
      if (schema == null)
      {
        var builder = new SchemaBuilder(guid).SetSchemaName((string)en.Attribute("name")).SetVendorId((string)en.Attribute("vendor"));
        foreach (XElement f in en.Elements("Field"))
        {
          FieldBuilder fb = builder.AddSimpleField((string)f.Attribute("name"), Type.GetType((string)f.Attribute("type"), true));
          if (f.Attribute("unitType") != null) fb.SetUnitType(Enum<UnitType>(f, "unitType"));
        }
        schema = builder.Finish();
      }
      var entity = new Entity(schema);
      foreach (XElement f in en.Elements("Field").Where(f => !f.IsEmpty))
      {
        Field field = schema.GetField((string)f.Attribute("name"));
        entity.values[field.FieldName] = Parse(field.ValueType, f.Value);
      }
      e.entities[guid] = entity;
    }

    internal static void Save(Document doc, string path)
    {
      var root = new XElement("Model",
        new XElement("Units", doc.GetUnits().UnitTypes.Select(u => new { u, o = doc.GetUnits().GetFormatOptions(u) }).Select(f =>
          new XElement("Format", new XAttribute("unitType", f.u), new XAttribute("displayUnits", f.o.DisplayUnits), new XAttribute("accuracy", f.o.Accuracy)))),
        new XElement("Categories", doc.Settings.Categories.list.Select(c => new XElement("Category",
          new XAttribute("builtIn", (BuiltInCategory)c.Id.IntegerValue), new XAttribute("name", c.Name), new XAttribute("allowsBoundParameters", c.AllowsBoundParameters)))),
        doc.elements.Values.Select(Write));
      new XDocument(root).Save(path);
    }

    private static XElement Write(Element e)
    {
      var x = new XElement("Element", new XAttribute("id", e.Id.IntegerValue), new XAttribute("class", e.GetType().Name),
        new XAttribute("uniqueId", e.UniqueId), new XAttribute("name", e.Name ?? ""));
      if (e.Category != null) x.Add(new XAttribute("category", (BuiltInCategory)e.Category.Id.IntegerValue));
      x.Add(e.refs.Select(r => new XAttribute(r.Key, r.Value.IntegerValue)));
      if (e.cutBy.Count > 0) x.Add(new XAttribute("cutBy", string.Join(" ", e.cutBy.Select(i => i.IntegerValue))));
      if (e.voidCutBy.Count > 0) x.Add(new XAttribute("voidCutBy", string.Join(" ", e.voidCutBy.Select(i => i.IntegerValue))));
      switch (e)
      {
        case Level level: x.Add(new XAttribute("elevation", level.Elevation)); break;
        case Wall wall: x.Add(new XAttribute("flipped", wall.Flipped)); break;
        case Opening opening:
          if (opening.rect != null) x.Add(new XElement("Rect", Text(opening.rect)));
          if (opening.boundary != null) x.Add(new XElement("Boundary", Text(opening.boundary)));
          break;
        case HostObjAttributes hostType when hostType.structure != null:
          CompoundStructure cs = hostType.structure;
          x.Add(cs.GetLayers().Select((l, i) => new XElement("Layer", new XAttribute("width", l.Width), new XAttribute("function", l.Function),
            new XAttribute("material", l.MaterialId.IntegerValue), cs.IsCoreLayer(i) ? new XAttribute("core", true) : null)));
          break;
        case FamilyInstance fi:
          if (fi.FacingOrientation != null) x.Add(new XAttribute("facing", Text(new[] { fi.FacingOrientation })));
          if (fi.HandOrientation != null) x.Add(new XAttribute("hand", Text(new[] { fi.HandOrientation })));
          x.Add(new XAttribute("structuralMaterial", fi.StructuralMaterialType));
          if (fi.calculationPoint != null) x.Add(new XElement("CalculationPoint", Text(new[] { fi.calculationPoint })));
          if (fi.fromToPoints != null) x.Add(new XElement("FromTo", Text(fi.fromToPoints)));
          if (fi.originalSolids != null) x.Add(fi.originalSolids.Select(s => WriteSolid("OriginalSolid", s)));
          break;
      }
      if (e is WallType wt && wt.Kind != WallKind.Basic) x.Add(new XAttribute("kind", wt.Kind));
      if (e.Location is LocationPoint lp) x.Add(new XElement("Point", Text(new[] { lp.Point })));
      if (e.Location is LocationCurve lc) x.Add(new XElement("Curve", Text(new[] { lc.Curve.GetEndPoint(0), lc.Curve.GetEndPoint(1) })));
      foreach (Parameter p in e.parameters)
      {
        var d = (InternalDefinition)p.Definition;
        x.Add(new XElement("Parameter", new XAttribute("name", d.Name), new XAttribute("storage", p.StorageType),
          d.BuiltInParameter != BuiltInParameter.INVALID ? new XAttribute("builtIn", d.BuiltInParameter) : new XAttribute("id", p.Id.IntegerValue),
          d.UnitType != UnitType.UT_Undefined ? new XAttribute("unitType", d.UnitType) : null,
          new XAttribute("parameterType", d.ParameterType), new XAttribute("readOnly", p.IsReadOnly), new XAttribute("shared", p.IsShared),
          p.value == null ? null : Format(p.value)));
      }
      x.Add(e.solids.Select(s => WriteSolid("Solid", s)));
      x.Add(e.entities.Values.Select(en => new XElement("Entity", new XAttribute("schema", en.Schema.GUID), new XAttribute("name", en.Schema.SchemaName ?? ""),
        new XAttribute("vendor", en.Schema.VendorId ?? ""), en.Schema.fields.Select(f => new XElement("Field", new XAttribute("name", f.FieldName),
          new XAttribute("type", f.ValueType.FullName), f.UnitType != UnitType.UT_Undefined ? new XAttribute("unitType", f.UnitType) : null,
          en.values.TryGetValue(f.FieldName, out object v) && v != null ? Format(v) : null)))));
      return x;
    }

    private static T Enum<T>(XElement x, string attribute) { return (T)System.Enum.Parse(typeof(T), (string)x.Attribute(attribute)); }
    private static double? Num(XElement x, string attribute) { return x.Attribute(attribute) == null ? (double?)null : double.Parse((string)x.Attribute(attribute), Inv); }

    private static object Parse(Type type, string text)
    {
      if (type == typeof(ElementId)) return new ElementId(int.Parse(text, Inv));
      if (type == typeof(Guid)) return new Guid(text);
      return Convert.ChangeType(text, type, Inv);
    }

    private static string Format(object value)
    {
      return value is ElementId id ? id.IntegerValue.ToString(Inv) : value is double d ? d.ToString("R", Inv) : Convert.ToString(value, Inv);
    }

    private static Solid ReadSolid(XElement x) { return new Solid(x.Elements("Face").Select(Points).ToList()); }
    private static XElement WriteSolid(string name, Solid s) { return new XElement(name, s.FaceLoops.Select(l => new XElement("Face", Text(l)))); }

    /// <summary>Ids separated by spaces.</summary>
    private static IEnumerable<ElementId> Ids(XElement x, string attribute)
    {
      return ((string)x.Attribute(attribute) ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(i => new ElementId(int.Parse(i, Inv)));
    }

    /// <summary>Points as "x y z", separated by ";", in feet.</summary>
    private static List<XYZ> Points(XElement x) { return x.Value.Split(';').Select(ParsePoint).ToList(); }

    private static XYZ ParsePoint(string text)
    {
      double[] v = text.Split(new[] { ' ', '\t', '\n', '\r', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => double.Parse(s, Inv)).ToArray();
      return new XYZ(v[0], v[1], v[2]);
    }

    private static string Text(IEnumerable<XYZ> points)
    {
      return string.Join("; ", points.Select(p => string.Format(Inv, "{0:R} {1:R} {2:R}", p.X, p.Y, p.Z)));
    }
  }
}
