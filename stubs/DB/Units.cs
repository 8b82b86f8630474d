// Stand-in of the Revit API (pre-2022 units: UnitType, DisplayUnitType): the document's display units and their conversion.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Autodesk.Revit.DB
{
  public class FormatOptions
  {
    public FormatOptions(DisplayUnitType displayUnits, double accuracy)
    {
      DisplayUnits = displayUnits;
      Accuracy = accuracy;
    }

    public DisplayUnitType DisplayUnits { get; set; }
    /// <summary>The step values are rounded to, e.g. 0.01.</summary>
    public double Accuracy { get; set; }
  }

  /// <summary>The display units per unit type; millimetres, square and cubic metres and degrees unless the model file says otherwise.</summary>
  public class Units
  {
    private readonly Dictionary<UnitType, FormatOptions> options = new Dictionary<UnitType, FormatOptions>
    {
      [UnitType.UT_Length] = new FormatOptions(DisplayUnitType.DUT_MILLIMETERS, 1),
      [UnitType.UT_Area] = new FormatOptions(DisplayUnitType.DUT_SQUARE_METERS, 0.01),
      [UnitType.UT_Volume] = new FormatOptions(DisplayUnitType.DUT_CUBIC_METERS, 0.01),
      [UnitType.UT_Angle] = new FormatOptions(DisplayUnitType.DUT_DECIMAL_DEGREES, 0.01),
      [UnitType.UT_Number] = new FormatOptions(DisplayUnitType.DUT_GENERAL, 0.01),
    };

    public FormatOptions GetFormatOptions(UnitType unitType)
    {
      if (!options.TryGetValue(unitType, out FormatOptions o)) throw new ArgumentException("Not a valid unit type: " + unitType);
      return new FormatOptions(o.DisplayUnits, o.Accuracy);
    }

    public void SetFormatOptions(UnitType unitType, FormatOptions options)
    {
      // Any display unit is stored for any unit type in this stub, unlike Revit, which throws when
      // the display unit does not suit the unit type.
      this.options[unitType] = new FormatOptions(options.DisplayUnits, options.Accuracy);
    }

    internal IEnumerable<UnitType> UnitTypes => options.Keys;
  }

  /// <summary>Internal units are feet, square feet, cubic feet and radians.</summary>
  public static class UnitUtils
  {
    private static double Factor(DisplayUnitType unit)
    {
      switch (unit)
      {
        case DisplayUnitType.DUT_GENERAL:
        case DisplayUnitType.DUT_DECIMAL_FEET:
        case DisplayUnitType.DUT_SQUARE_FEET:
        case DisplayUnitType.DUT_CUBIC_FEET:
        case DisplayUnitType.DUT_RADIANS: return 1;
        case DisplayUnitType.DUT_METERS: return 0.3048;
        case DisplayUnitType.DUT_CENTIMETERS: return 30.48;
        case DisplayUnitType.DUT_MILLIMETERS: return 304.8;
        case DisplayUnitType.DUT_DECIMAL_INCHES: return 12;
        case DisplayUnitType.DUT_SQUARE_METERS: return 0.3048 * 0.3048;
        case DisplayUnitType.DUT_CUBIC_METERS: return 0.3048 * 0.3048 * 0.3048;
        case DisplayUnitType.DUT_DECIMAL_DEGREES: return 180 / Math.PI;
        default: throw new ArgumentException("Not a valid display unit: " + unit);
      }
    }

    public static double ConvertFromInternalUnits(double value, DisplayUnitType displayUnit) { return value * Factor(displayUnit); }
    public static double ConvertToInternalUnits(double value, DisplayUnitType displayUnit) { return value / Factor(displayUnit); }
  }

  /// <summary>Values shown and typed in the document's display units, rounded to their accuracy, without unit symbols.</summary>
  public static class UnitFormatUtils
  {
    public static string Format(Units units, UnitType unitType, double value, bool maxAccuracy, bool forEditing)
    {
      FormatOptions o = units.GetFormatOptions(unitType);
      double shown = UnitUtils.ConvertFromInternalUnits(value, o.DisplayUnits);
      if (maxAccuracy || o.Accuracy <= 0) return shown.ToString("0.############", CultureInfo.InvariantCulture);
      int digits = Math.Max(0, (int)Math.Ceiling(-Math.Log10(o.Accuracy) - 1e-9));
      return (Math.Round(shown / o.Accuracy) * o.Accuracy).ToString("F" + digits, CultureInfo.InvariantCulture);
    }

    public static bool TryParse(Units units, UnitType unitType, string stringToParse, out double value)
    {
      value = 0;
      if (!double.TryParse(stringToParse?.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double typed)) return false;
      value = UnitUtils.ConvertToInternalUnits(typed, units.GetFormatOptions(unitType).DisplayUnits);
      return true;
    }
  }
}
