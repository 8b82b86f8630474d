// Stand-in of the Revit API (Autodesk.Revit.DB categories): the document's categories, listed in the model file.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
  public class Category
  {
    internal Category(BuiltInCategory builtIn, string name, bool allowsBoundParameters)
    {
      Id = new ElementId(builtIn);
      Name = name;
      AllowsBoundParameters = allowsBoundParameters;
    }

    public ElementId Id { get; }
    public string Name { get; }
    public bool AllowsBoundParameters { get; }
  }

  public class Categories : IEnumerable
  {
    internal readonly List<Category> list = new List<Category>();

    /// <summary>Null when the document has no such category.</summary>
    public Category this[BuiltInCategory category] => list.FirstOrDefault(c => c.Id.IntegerValue == (int)category);
    public Category this[string name] => list.FirstOrDefault(c => c.Name == name);
    public int Size => list.Count;
    public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
  }

  public class CategorySet : IEnumerable
  {
    private readonly List<Category> list = new List<Category>();

    /// <summary>False when the category is in the set already.</summary>
    public bool Insert(Category category)
    {
      if (Contains(category)) return false;
      list.Add(category);
      return true;
    }

    public bool Contains(Category category) { return list.Any(c => c.Id == category.Id); }
    public int Size => list.Count;
    public bool IsEmpty => list.Count == 0;
    public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
  }

  public class Settings
  {
    internal Settings() { }
    public Categories Categories { get; } = new Categories();
  }
}
