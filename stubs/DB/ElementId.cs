// Stand-in of the Revit API (Autodesk.Revit.DB.ElementId): an element's integer id, compared by value.
namespace Autodesk.Revit.DB
{
  public class ElementId
  {
    public ElementId(int id) { IntegerValue = id; }
    public ElementId(BuiltInCategory category) : this((int)category) { }
    public ElementId(BuiltInParameter parameter) : this((int)parameter) { }

    public static ElementId InvalidElementId { get; } = new ElementId(-1);
    public int IntegerValue { get; }

    public override bool Equals(object obj) { return obj is ElementId other && other.IntegerValue == IntegerValue; }
    public override int GetHashCode() { return IntegerValue; }
    public override string ToString() { return IntegerValue.ToString(); }
    public static bool operator ==(ElementId a, ElementId b) { return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b); }
    public static bool operator !=(ElementId a, ElementId b) { return !(a == b); }
  }
}
