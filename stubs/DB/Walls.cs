// Stand-in of the Revit API (walls' faces, joins and parts, parameter labels): only the members the parts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
  public enum ShellLayerType { Exterior, Interior }

  /// <summary>Names a face of an element; the face is found again in the element's current geometry.</summary>
  public class Reference
  {
    internal readonly string key;
    internal Reference(ElementId elementId, string key)
    {
      ElementId = elementId;
      this.key = key;
    }

    public ElementId ElementId { get; }
  }

  public static class HostObjectUtils
  {
    /// <summary>The wall's side face on that side; empty when the host has no such face.</summary>
    public static IList<Reference> GetSideFaces(HostObject hostObject, ShellLayerType shellLayerType)
    {
      var reference = new Reference(hostObject.Id, shellLayerType.ToString());
      return hostObject.GetGeometryObjectFromReference(reference) == null ? new List<Reference>() : new List<Reference> { reference };
    }
  }

  public static class WallUtils
  {
    public static bool IsWallJoinAllowedAtEnd(Wall wall, int end) { return wall.joinAllowed[end]; }
    public static void AllowWallJoinAtEnd(Wall wall, int end) { SetJoinAllowed(wall, end, true); }
    public static void DisallowWallJoinAtEnd(Wall wall, int end) { SetJoinAllowed(wall, end, false); }

    private static void SetJoinAllowed(Wall wall, int end, bool allowed)
    {
      bool old = wall.joinAllowed[end];
      wall.Document.Changed(() => wall.joinAllowed[end] = old);
      wall.joinAllowed[end] = allowed;
    }
  }

  public class ElementArray : IEnumerable
  {
    private readonly List<Element> list;
    internal ElementArray(IEnumerable<Element> elements) { list = elements.ToList(); }
    public int Size => list.Count;
    public bool IsEmpty => list.Count == 0;
    public Element this[int index] => list[index];
    public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
  }

  /// <summary>A part of a host element, with the solids of the model file.</summary>
  public class Part : Element { }

  public static class LabelUtils
  {
    private static readonly Dictionary<BuiltInParameter, string> labels = new Dictionary<BuiltInParameter, string>
    {
      { BuiltInParameter.ALL_MODEL_MARK, "Mark" },
      { BuiltInParameter.WALL_BASE_CONSTRAINT, "Base Constraint" },
      { BuiltInParameter.WALL_BASE_OFFSET, "Base Offset" },
      { BuiltInParameter.WALL_HEIGHT_TYPE, "Top Constraint" },
      { BuiltInParameter.WALL_TOP_OFFSET, "Top Offset" },
      { BuiltInParameter.WALL_USER_HEIGHT_PARAM, "Unconnected Height" },
      { BuiltInParameter.WALL_BOTTOM_IS_ATTACHED, "Base is Attached" },
      { BuiltInParameter.WALL_TOP_IS_ATTACHED, "Top is Attached" },
    };

    /// <summary>The name the user sees for the parameter; the enumeration name where none is known.</summary>
    public static string GetLabelFor(BuiltInParameter builtInParameter)
    {
      return labels.TryGetValue(builtInParameter, out string label) ? label : builtInParameter.ToString();
    }

    /// <summary>The name a unit type is shown under.</summary>
    public static string GetLabelFor(UnitType unitType)
    {
      switch (unitType)
      {
        case UnitType.UT_Length: return "Length";
        case UnitType.UT_Area: return "Area";
        case UnitType.UT_Volume: return "Volume";
        case UnitType.UT_Angle: return "Angle";
        case UnitType.UT_Number: return "Number";
        default: throw new ArgumentException("Not a valid unit type: " + unitType);
      }
    }
  }
}
