using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using MeldaBex.Geometry;

namespace MeldaBex.ElementUtils.GeometryUtils
{
    public static class EdgeExtensionUtils
    {
        /// <summary>The edges of all the element's solids, as curves.</summary>
        public static IEnumerable<Curve> GetEdgesAsCurves(Element element)
        {
            return SolidUtilities.GetSolids(element, false).SelectMany(s => s.Edges.Cast<Edge>()).Select(e => e.AsCurve());
        }
    }
}
