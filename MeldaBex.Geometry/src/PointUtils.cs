using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using MeldaBex.Utilities;

namespace MeldaBex.Geometry
{
    public static class PointUtils
    {
        public static List<XYZ> GetDistinctPoints(this List<XYZ> points)
        {
            var result = new List<XYZ>();
            foreach (XYZ p in points)
                if (!result.Any(x => x.IsTwoPointsEqualByDoubleComparison(p)))
                    result.Add(p);
            return result;
        }

        /// <summary>The point lowest along d1; ties go to the lowest along d2, then d3 (either may be null).</summary>
        public static XYZ FindPoint(List<XYZ> points, XYZ d1, XYZ d2, XYZ d3)
        {
            XYZ best = null;
            foreach (XYZ p in points)
                if (best == null || Compare(p, best, d1, d2, d3) < 0)
                    best = p;
            return best;
        }

        private static int Compare(XYZ a, XYZ b, params XYZ[] directions)
        {
            foreach (XYZ d in directions.Where(d => d != null))
            {
                double da = a.DotProduct(d), db = b.DotProduct(d);
                if (!da.IsDoublesEqual(db))
                    return da < db ? -1 : 1;
            }
            return 0;
        }

        public static XYZ GetMeanPoint(this List<XYZ> points)
        {
            return points.Aggregate(XYZ.Zero, (s, p) => s + p) / points.Count;
        }

        public static XYZ GetMiddlePoint(XYZ p0, XYZ p1)
        {
            return (p0 + p1) / 2;
        }

        /// <summary>Distance rounded to the number of digits.</summary>
        public static double GetDistance(XYZ p0, XYZ p1, int digits)
        {
            return System.Math.Round(p0.DistanceTo(p1), digits);
        }

        public static bool IsTwoPointsEqual(XYZ p0, XYZ p1)
        {
            return p0.IsAlmostEqualTo(p1);
        }

        /// <summary>Coordinates equal within the tolerance (DoubleUtilities' by default).</summary>
        public static bool IsTwoPointsEqualByDoubleComparison(this XYZ p0, XYZ p1, double tolerance = DoubleUtilities.Tolerance)
        {
            return p0.IsAlmostEqualTo(p1, tolerance);
        }

        public static bool IsPointOnFaceByPointDoubleCompare(Face face, XYZ point)
        {
            IntersectionResult r = face.Project(point);
            return r != null && r.XYZPoint.IsTwoPointsEqualByDoubleComparison(point);
        }

        public static List<XYZ> SortPointsInDirection(this List<XYZ> points, XYZ direction)
        {
            return points.OrderBy(p => p.DotProduct(direction)).ToList();
        }

        public static List<XYZ> SortPointsByMultipleDirections(this List<XYZ> points, XYZ d1, XYZ d2)
        {
            var sorted = new List<XYZ>(points);
            sorted.Sort((a, b) => Compare(a, b, d1, d2));
            return sorted;
        }

        public static XYZ GetMostDistantPoint(List<XYZ> points, XYZ from)
        {
            return points.OrderByDescending(p => p.DistanceTo(from)).FirstOrDefault();
        }

        /// <summary>The two points farthest apart.</summary>
        public static List<XYZ> GetMostDistantTwoPoints(this List<XYZ> points)
        {
            List<XYZ> best = null;
            double max = -1;
            for (int i = 0; i < points.Count; i++)
                for (int j = i + 1; j < points.Count; j++)
                    if (points[i].DistanceTo(points[j]) > max)
                    {
                        max = points[i].DistanceTo(points[j]);
                        best = new List<XYZ> { points[i], points[j] };
                    }
            return best;
        }

        public static void SwapPoints(ref XYZ p0, ref XYZ p1)
        {
            XYZ tmp = p0;
            p0 = p1;
            p1 = tmp;
        }
    }
}
