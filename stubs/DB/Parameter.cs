// Stand-in of the Revit API (Autodesk.Revit.DB parameters): a value of one storage type on an element.
using System.Globalization;

namespace Autodesk.Revit.DB
{
  public class Definition
  {
    internal Definition(string name, UnitType unitType, ParameterType parameterType)
    {
      Name = name;
      UnitType = unitType;
      ParameterType = parameterType;
    }

    public string Name { get; }
    public UnitType UnitType { get; }
    public ParameterType ParameterType { get; }
  }

  /// <summary>The definition of every element parameter; BuiltInParameter is INVALID for project and shared parameters.</summary>
  public class InternalDefinition : Definition
  {
    internal InternalDefinition(string name, UnitType unitType, ParameterType parameterType, BuiltInParameter builtInParameter)
      : base(name, unitType, parameterType)
    {
      BuiltInParameter = builtInParameter;
    }

    public BuiltInParameter BuiltInParameter { get; }
  }

  public class Parameter
  {
    internal object value;

    internal Parameter(Element element, InternalDefinition definition, StorageType storageType, bool isReadOnly, bool isShared, ElementId id, object value)
    {
      Element = element;
      Definition = definition;
      StorageType = storageType;
      IsReadOnly = isReadOnly;
      IsShared = isShared;
      Id = id;
      this.value = value;
    }

    public Element Element { get; }
    public Definition Definition { get; }
    public StorageType StorageType { get; }
    public bool IsReadOnly { get; }
    public bool IsShared { get; }
    public ElementId Id { get; }
    public bool HasValue => value != null;

    /// <summary>The document's display unit for this parameter's unit type.</summary>
    public DisplayUnitType DisplayUnitType => Definition.UnitType < 0 ? DisplayUnitType.DUT_UNDEFINED
      : Element.Document.GetUnits().GetFormatOptions(Definition.UnitType).DisplayUnits;

    public int AsInteger() { return value is int i ? i : 0; }
    public double AsDouble() { return value is double d ? d : 0; }
    public string AsString() { return value as string; }
    public ElementId AsElementId() { return value as ElementId ?? ElementId.InvalidElementId; }

    /// <summary>The value as the user sees it: doubles in the document's units, element ids as the element's name.</summary>
    public string AsValueString()
    {
      switch (StorageType)
      {
        case StorageType.Double:
          return Definition.UnitType < 0 ? AsDouble().ToString(CultureInfo.InvariantCulture)
            : UnitFormatUtils.Format(Element.Document.GetUnits(), Definition.UnitType, AsDouble(), false, false);
        case StorageType.Integer: return HasValue ? AsInteger().ToString(CultureInfo.InvariantCulture) : null;
        case StorageType.ElementId: return Element.Document.GetElement(AsElementId())?.Name;
        default: return AsString();
      }
    }

    public bool Set(string value) { return SetValue(StorageType.String, value); }
    public bool Set(double value) { return SetValue(StorageType.Double, value); }
    public bool Set(int value) { return SetValue(StorageType.Integer, value); }
    public bool Set(ElementId value) { return SetValue(StorageType.ElementId, value); }

    /// <summary>False for a read-only parameter or a value of another storage type; a change needs an open transaction.</summary>
    private bool SetValue(StorageType type, object newValue)
    {
      if (IsReadOnly || type != StorageType) return false;
      object old = value;
      Element.Document.Changed(() => value = old);
      value = newValue;
      return true;
    }
  }
}
