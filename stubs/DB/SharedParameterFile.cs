// Stand-in of the Revit API (shared parameters): the shared parameter file with its groups and definitions, and the document's parameter bindings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Autodesk.Revit.DB
{
  /// <summary>
  /// The text file the application names: lines "GROUP id name" and "PARAM guid name type group visible",
  /// tab-separated. Every Create writes the file at once.
  /// </summary>
  public class DefinitionFile
  {
    internal DefinitionFile(string filename)
    {
      Filename = filename;
      Groups = new DefinitionGroups(this);
      var groups = new Dictionary<string, DefinitionGroup>();
      foreach (string[] f in File.ReadAllLines(filename).Select(l => l.Split('\t')))
      {
        if (f[0] == "GROUP" && f.Length > 2)
          groups[f[1]] = Groups.Add(f[2]);
        else if (f[0] == "PARAM" && f.Length > 5 && groups.TryGetValue(f[4], out DefinitionGroup group))
          group.Definitions.list.Add(new ExternalDefinition(f[2], (ParameterType)Enum.Parse(typeof(ParameterType), f[3], true), new Guid(f[1]), f[5] == "1", group));
      }
    }

    public string Filename { get; }
    public DefinitionGroups Groups { get; }

    internal void Write()
    {
      var lines = new List<string> { "*GROUP\tID\tNAME" };
      lines.AddRange(Groups.list.Select((g, i) => "GROUP\t" + (i + 1) + "\t" + g.Name));
      lines.Add("*PARAM\tGUID\tNAME\tDATATYPE\tGROUP\tVISIBLE");
      lines.AddRange(Groups.list.SelectMany((g, i) => g.Definitions.list.Select(d =>
        "PARAM\t" + d.GUID + "\t" + d.Name + "\t" + d.ParameterType.ToString().ToUpperInvariant() + "\t" + (i + 1) + "\t" + (d.Visible ? "1" : "0"))));
      File.WriteAllLines(Filename, lines);
    }
  }

  public class DefinitionGroups : IEnumerable
  {
    private readonly DefinitionFile file;
    internal readonly List<DefinitionGroup> list = new List<DefinitionGroup>();

    internal DefinitionGroups(DefinitionFile file) { this.file = file; }

    /// <summary>Null when the file has no such group.</summary>
    public DefinitionGroup this[string name] => list.FirstOrDefault(g => g.Name == name);

    public DefinitionGroup Create(string name)
    {
      DefinitionGroup group = Add(name);
      file.Write();
      return group;
    }

    internal DefinitionGroup Add(string name)
    {
      var group = new DefinitionGroup(file, name);
      list.Add(group);
      return group;
    }

    public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
  }

  public class DefinitionGroup
  {
    internal DefinitionGroup(DefinitionFile file, string name)
    {
      Name = name;
      Definitions = new Definitions(file, this);
    }

    public string Name { get; }
    public Definitions Definitions { get; }
  }

  public class Definitions : IEnumerable
  {
    private readonly DefinitionFile file;
    private readonly DefinitionGroup group;
    internal readonly List<ExternalDefinition> list = new List<ExternalDefinition>();

    internal Definitions(DefinitionFile file, DefinitionGroup group)
    {
      this.file = file;
      this.group = group;
    }

    /// <summary>Null when the group has no such definition.</summary>
    public Definition this[string name] => list.FirstOrDefault(d => d.Name == name);

    public Definition Create(ExternalDefinitionCreationOptions options)
    {
      if (this[options.Name] != null) throw new ArgumentException("The group has a definition of that name already.");
      var definition = new ExternalDefinition(options.Name, options.Type, Guid.NewGuid(), options.Visible, group);
      list.Add(definition);
      file.Write();
      return definition;
    }

    public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
  }

  public class ExternalDefinitionCreationOptions
  {
    public ExternalDefinitionCreationOptions(string name, ParameterType type)
    {
      Name = name;
      Type = type;
    }

    public string Name { get; set; }
    public ParameterType Type { get; set; }
    public bool Visible { get; set; } = true;
  }

  public class ExternalDefinition : Definition
  {
    internal ExternalDefinition(string name, ParameterType parameterType, Guid guid, bool visible, DefinitionGroup ownerGroup)
      : base(name, UnitType.UT_Undefined, parameterType)
    {
      GUID = guid;
      Visible = visible;
      OwnerGroup = ownerGroup;
    }

    public Guid GUID { get; }
    public bool Visible { get; }
    public DefinitionGroup OwnerGroup { get; }
  }

  public abstract class Binding { }

  public abstract class ElementBinding : Binding
  {
    protected ElementBinding(CategorySet categories) { Categories = categories; }
    public CategorySet Categories { get; set; }
  }

  /// <summary>Gives the parameter to the instances of the categories.</summary>
  public class InstanceBinding : ElementBinding
  {
    public InstanceBinding(CategorySet categories) : base(categories) { }
  }

  /// <summary>Gives the parameter to the types of the categories.</summary>
  public class TypeBinding : ElementBinding
  {
    public TypeBinding(CategorySet categories) : base(categories) { }
  }

  /// <summary>
  /// The document's bound parameters. Binding gives every element of the bound categories (instances
  /// or types) an empty, writable parameter of the definition; a change needs an open transaction.
  /// </summary>
  public class BindingMap
  {
    private readonly Document document;
    private readonly Dictionary<string, Binding> bindings = new Dictionary<string, Binding>();

    internal BindingMap(Document document) { this.document = document; }

    public int Size => bindings.Count;
    public bool Contains(Definition key) { return bindings.ContainsKey(key.Name); }
    public Binding this[Definition key] => bindings.TryGetValue(key.Name, out Binding b) ? b : null;

    /// <summary>False when the definition is bound already.</summary>
    public bool Insert(Definition key, Binding item, BuiltInParameterGroup parameterGroup)
    {
      // The parameter group is ignored in this stub, unlike Revit, which shows the bound parameter
      // under that group.
      if (Contains(key)) return false;
      Bind(key, item);
      return true;
    }

    public bool Insert(Definition key, Binding item) { return Insert(key, item, BuiltInParameterGroup.INVALID); }

    /// <summary>Binds the definition anew to the binding's categories; false when it is not bound.</summary>
    public bool ReInsert(Definition key, Binding item, BuiltInParameterGroup parameterGroup)
    {
      // The parameter group is ignored here as well, where Revit moves the parameter to that
      // group.
      if (!Contains(key)) return false;
      Binding old = bindings[key.Name];
      var removed = document.elements.Values.Select(e => new { e, p = e.parameters.FirstOrDefault(p => p.Definition.Name == key.Name) })
        .Where(x => x.p != null).ToList();
      document.Changed(() => { bindings[key.Name] = old; removed.ForEach(x => x.e.parameters.Add(x.p)); });
      removed.ForEach(x => x.e.parameters.Remove(x.p));
      bindings.Remove(key.Name);
      Bind(key, item);
      return true;
    }

    private void Bind(Definition key, Binding item)
    {
      var binding = (ElementBinding)item;
      ParameterType type = key.ParameterType;
      StorageType storage = type == ParameterType.Text ? StorageType.String
        : type == ParameterType.Integer || type == ParameterType.YesNo ? StorageType.Integer : StorageType.Double;
      var added = new List<Element>();
      foreach (Element e in document.elements.Values)
      {
        if (e.Category == null || !binding.Categories.Contains(e.Category) || (e is ElementType) != (binding is TypeBinding)
          || e.parameters.Any(p => p.Definition.Name == key.Name)) continue;
        e.parameters.Add(new Parameter(e, new InternalDefinition(key.Name, key.UnitType, type, BuiltInParameter.INVALID), storage, false, true, ElementId.InvalidElementId, null));
        added.Add(e);
      }
      document.Changed(() => { bindings.Remove(key.Name); added.ForEach(e => e.parameters.RemoveAll(p => p.Definition.Name == key.Name)); });
      bindings[key.Name] = item;
    }
  }
}
