using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace MeldaBex.GeometryAnalyzer.Utils
{
    /// <summary>Dovetail connectors: family instances whose family or type name says "dovetail".</summary>
    public static class DovtailUtils
    {
        public static bool IsDovtailElement(this FamilyInstance element)
        {
            return IsDovetailName(element.Symbol?.FamilyName) || IsDovetailName(element.Symbol?.Name);
        }

        /// <summary>The dovetail connectors among the elements; their mortise is cut into the beam they sit on.</summary>
        public static List<FamilyInstance> FileterOutNotDovtailMortise(this IEnumerable<Element> elements)
        {
            return elements.OfType<FamilyInstance>().Where(IsDovtailElement).ToList();
        }

        private static bool IsDovetailName(string name)
        {
            return name != null && name.IndexOf("dovetail", StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}
