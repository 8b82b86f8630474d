using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using MeldaBex.Utilities;

namespace MeldaBex.Geometry
{
    public static class EdgeUtils
    {
        public static List<Curve> GetEdgesAsCurves(this List<Edge> edges)
        {
            return edges.Select(e => e.AsCurve()).ToList();
        }

        /// <summary>The distinct end points of the edges.</summary>
        public static List<XYZ> GetPoints(this List<Edge> edges)
        {
            return edges.GetEdgesAsCurves().GetPointsOfCurves(true);
        }

        /// <summary>Edges split into groups that are chained by shared end points.</summary>
        public static List<List<Edge>> GroupConnectedEdges(List<Edge> edges)
        {
            var groups = new List<List<Edge>>();
            var left = new List<Edge>(edges);
            while (left.Count > 0)
            {
                var group = new List<Edge> { left[0] };
                left.RemoveAt(0);
                for (int i = 0; i < group.Count; i++)
                {
                    Curve c = group[i].AsCurve();
                    List<Edge> joined = left.FindAll(e => c.GetConnectionPoint(e.AsCurve(), DoubleUtilities.Tolerance) != null);
                    group.AddRange(joined);
                    left.RemoveAll(joined.Contains);
                }
                groups.Add(group);
            }
            return groups;
        }

        public static bool IsEqual(Edge e1, Edge e2)
        {
            return CurveUtils.IsCurvesEqualAnyDirection(e1.AsCurve(), e2.AsCurve(), DoubleUtilities.Tolerance);
        }

        public static List<Edge> FindEdgesOnPlane(this List<Edge> edges, Plane plane)
        {
            return edges.FindAll(e => PlaneUtils.LineLiesOnThePlane(plane, e.AsCurve()));
        }
    }
}
