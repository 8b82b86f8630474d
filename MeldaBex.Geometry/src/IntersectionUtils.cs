using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using MeldaBex.Utilities;

namespace MeldaBex.Geometry
{
    public static class IntersectionUtils
    {
        /// <summary>The unbound line where the planes meet, or null when they are parallel.</summary>
        public static Line PlanePlaneIntersection(Plane p1, Plane p2)
        {
            XYZ n1 = p1.Normal, n2 = p2.Normal, direction = n1.CrossProduct(n2);
            double det = direction.DotProduct(direction);
            if (det.IsDoublesEqual(0))
                return null;
            double d1 = n1.DotProduct(p1.Origin), d2 = n2.DotProduct(p2.Origin), k = n1.DotProduct(n2);
            XYZ point = (n1 * (d1 * n2.DotProduct(n2) - d2 * k) + n2 * (d2 * n1.DotProduct(n1) - d1 * k)) / det;
            return LineUtils.NewLineUnbound(point, direction);
        }

        /// <summary>Where the curve crosses the plane, or null. With <paramref name="extend"/> a line counts as unbound.</summary>
        public static XYZ CurvePlaneIntersection(Curve curve, Plane plane, bool extend)
        {
            if (curve is Line line)
            {
                double dn = line.Direction.DotProduct(plane.Normal);
                if (dn.IsDoublesEqual(0))
                    return null;
                double t = (plane.Origin - line.Origin).DotProduct(plane.Normal) / dn;
                XYZ point = line.Origin + line.Direction * t;
                if (extend || !line.IsBound || CurveUtils.IsOnCurve(line, point, PlaneUtils.TRESHOLD))
                    return point;
                return null;
            }
            IList<XYZ> points = curve.Tessellate();
            for (int i = 1; i < points.Count; i++)
            {
                XYZ point = CurvePlaneIntersection(Line.CreateBound(points[i - 1], points[i]), plane, false);
                if (point != null)
                    return point;
            }
            return null;
        }

        public static List<XYZ> CurvePlaneIntersection(List<Curve> curves, Plane plane, bool extend)
        {
            return curves.Select(c => CurvePlaneIntersection(c, plane, extend)).Where(p => p != null).ToList();
        }

        /// <summary>Crossing of the infinite line through p0 and p1 with the plane, or null when parallel.</summary>
        public static XYZ LinePlaneIntersection(XYZ normal, XYZ origin, XYZ p0, XYZ p1)
        {
            return CurvePlaneIntersection(LineUtils.NewLineUnbound(p0, p1 - p0), PlaneUtils.NewPlane(normal, origin), true);
        }

        /// <summary>Where the line really crosses the plane within its bounds, or null.</summary>
        public static XYZ LinePlaneIntersectionRealNotProjection(Plane plane, Line line)
        {
            return CurvePlaneIntersection(line, plane, false);
        }

        public static List<XYZ> FindIntersectionMethod(Curve curve, Face face)
        {
            var points = new List<XYZ>();
            face.Intersect(curve, out IntersectionResultArray results);
            foreach (IntersectionResult r in results)
                points.Add(r.XYZPoint);
            return points;
        }

        public static List<XYZ> GetIntersections(Curve curve, Face face)
        {
            return FindIntersectionMethod(curve, face);
        }

        /// <summary>The single point where the curves cross, or null.</summary>
        public static XYZ GetCurvesIntersectionPoint(Curve c1, Curve c2)
        {
            if (c1.Intersect(c2, out IntersectionResultArray results) == SetComparisonResult.Overlap && !results.IsEmpty)
                return results[0].XYZPoint;
            return null;
        }

        public static XYZ GetLinesIntersectionPoint(this Line l1, Line l2)
        {
            return GetCurvesIntersectionPoint(l1, l2);
        }

        public static bool IsCurvesIntersectingInAnyWay(Curve c1, Curve c2)
        {
            return c1.Intersect(c2) != SetComparisonResult.Disjoint;
        }

        public static bool IsCurvesIntersectingInSubsetOrEqual(Curve c1, Curve c2)
        {
            SetComparisonResult result = c1.Intersect(c2);
            return result == SetComparisonResult.Subset || result == SetComparisonResult.Equal;
        }
    }
}
