// Stand-in of the Revit API (Autodesk.Revit.DB enumerations): only the values the parts and the model file use.
namespace Autodesk.Revit.DB
{
  public enum BuiltInParameter
  {
    INVALID = -1,
    ALL_MODEL_MARK = -1001, ELEM_CATEGORY_PARAM, HOST_ID_PARAM, REBAR_ELEM_HOST_MARK, STRUCTURAL_MATERIAL_TYPE,
    ROOM_NAME, ROOM_NUMBER, ROOM_DEPARTMENT, ROOM_TYPE, SPACE_ASSOC_ROOM_NAME, SPACE_ASSOC_ROOM_NUMBER,
    WALL_BASE_CONSTRAINT, WALL_BASE_OFFSET, WALL_TOP_OFFSET, WALL_HEIGHT_TYPE, WALL_USER_HEIGHT_PARAM,
    WALL_BOTTOM_IS_ATTACHED, WALL_TOP_IS_ATTACHED, FUNCTION_PARAM,
  }

  public enum BuiltInCategory
  {
    INVALID = -1,
    OST_Walls = -2001, OST_Floors, OST_Roofs, OST_Doors, OST_Windows, OST_GenericModel, OST_Lines,
    OST_StructuralFraming, OST_StructuralColumns, OST_StructConnections, OST_Levels, OST_Rooms, OST_MEPSpaces,
  }

  public enum BuiltInParameterGroup { INVALID = -1 }

  public enum StorageType { None, Integer, Double, String, ElementId }

  /// <summary>The unit kinds of the pre-2022 unit API.</summary>
  public enum UnitType { UT_Undefined = -2, UT_Custom = -1, UT_Length = 0, UT_Area, UT_Volume, UT_Angle, UT_Number }

  /// <summary>The display units of the pre-2022 unit API.</summary>
  public enum DisplayUnitType
  {
    DUT_UNDEFINED = -2, DUT_GENERAL = 0, DUT_METERS, DUT_CENTIMETERS, DUT_MILLIMETERS, DUT_DECIMAL_FEET, DUT_DECIMAL_INCHES,
    DUT_SQUARE_METERS, DUT_SQUARE_FEET, DUT_CUBIC_METERS, DUT_CUBIC_FEET, DUT_DECIMAL_DEGREES, DUT_RADIANS,
  }

  public enum ParameterType { Invalid, Text, Integer, Number, Length, Area, Volume, Angle, YesNo }

  public enum TransactionStatus { Uninitialized, Started, RolledBack, Committed }

  public enum MaterialFunctionAssignment { None, Structure, Substrate, Insulation, Finish1, Finish2, Membrane, StructuralDeck }

  public enum RectangularGridSegmentOrientation { Horizontal, Vertical }

  public enum WallSweepType { Sweep, Reveal }

  public enum WallKind { Unknown = -1, Basic, Curtain, Stacked }
}

namespace Autodesk.Revit.DB.Structure
{
  public enum StructuralMaterialType { Undefined, Steel, Concrete, Wood, Other, PrecastConcrete, Generic, Aluminum }
}

namespace Autodesk.Revit.DB.ExtensibleStorage
{
  public enum AccessLevel { Public, Application, Vendor }
}
