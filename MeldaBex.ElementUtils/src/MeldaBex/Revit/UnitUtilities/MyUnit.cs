using System;
using Autodesk.Revit.DB;

namespace MeldaBex.Revit.UnitUtilities
{
    /// <summary>
    /// Values between Revit's internal units (feet, square and cubic feet, radians) and the
    /// document's display units (pre-2022 unit API).
    /// </summary>
    public static class MyUnit
    {
        /// <summary>True for a real unit kind, false for UT_Undefined, UT_Custom and unknown values.</summary>
        public static bool IsValidUnitType(UnitType unitType)
        {
            return unitType >= 0 && Enum.IsDefined(typeof(UnitType), unitType);
        }

        /// <summary>Parses text typed in the document's units into the internal value; valid tells whether it could.</summary>
        public static double ConvertToApiFromVisibleStringValue(string text, Document doc, UnitType unitType, ref bool valid)
        {
            valid = UnitFormatUtils.TryParse(doc.GetUnits(), unitType, text, out double value);
            return valid ? value : 0;
        }

        /// <summary>The internal value as shown in the document's units and accuracy.</summary>
        public static string ConvertFromApiToVisibleStringValue(double value, Document doc, UnitType unitType, ref bool valid)
        {
            string text = UnitFormatUtils.Format(doc.GetUnits(), unitType, value, false, false);
            valid = true;
            return text;
        }

        public static string ConvertFromApiToVisibleStringValue(double value, Document doc, UnitType unitType)
        {
            bool valid = false;
            return ConvertFromApiToVisibleStringValue(value, doc, unitType, ref valid);
        }

        /// <summary>
        /// The internal value in the given display unit; with round, rounded to the accuracy the
        /// document shows that unit kind with, unless maxAccuracy asks for the full value.
        /// </summary>
        public static double ConvertFromApiWithRounding(double value, DisplayUnitType displayUnit, UnitType unitType, Document doc, bool round = true, bool maxAccuracy = false)
        {
            double shown = UnitUtils.ConvertFromInternalUnits(value, displayUnit);
            return round && !maxAccuracy ? Round(shown, doc.GetUnits().GetFormatOptions(unitType).Accuracy) : shown;
        }

        /// <summary>The parameter's value in its display unit, rounded to the document's accuracy when round is set.</summary>
        public static double CovertFromApiWithRounding(Parameter parameter, bool round)
        {
            return ConvertFromApiWithRounding(parameter.AsDouble(), parameter.DisplayUnitType, parameter.Definition.UnitType, parameter.Element.Document, round);
        }

        public static double CovertFromAPI(DisplayUnitType displayUnit, double value)
        {
            return UnitUtils.ConvertFromInternalUnits(value, displayUnit);
        }

        /// <summary>The internal value in the unit the document shows that unit kind in, not rounded.</summary>
        public static double CovertFromAPI(Document doc, UnitType unitType, double value)
        {
            return CovertFromAPI(doc.GetUnits().GetFormatOptions(unitType).DisplayUnits, value);
        }

        private static double Round(double value, double accuracy)
        {
            if (accuracy <= 0)
            {
                return value;
            }
            int digits = Math.Max(0, (int)Math.Ceiling(-Math.Log10(accuracy) - 1e-9));
            return Math.Round(Math.Round(value / accuracy) * accuracy, Math.Min(digits, 15));
        }
    }
}
