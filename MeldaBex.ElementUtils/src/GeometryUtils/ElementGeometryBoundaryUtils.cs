using System.Linq;
using Autodesk.Revit.DB;

namespace MeldaBex.ElementUtils.GeometryUtils
{
    public static class ElementGeometryBoundaryUtils
    {
        /// <summary>
        /// The element's geometry points lowest and highest along the direction; both are left as
        /// they are when the element has no solid edges.
        /// </summary>
        public static void GetMostDistantPointsOfElement(Element element, XYZ direction, ref XYZ min, ref XYZ max)
        {
            var points = EdgeExtensionUtils.GetEdgesAsCurves(element).SelectMany(c => c.Tessellate()).ToList();
            if (points.Count == 0)
            {
                return;
            }
            min = points.OrderBy(p => p.DotProduct(direction)).First();
            max = points.OrderBy(p => p.DotProduct(direction)).Last();
        }
    }
}
