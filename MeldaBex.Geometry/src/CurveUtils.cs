using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using MeldaBex.Utilities;

namespace MeldaBex.Geometry
{
    public static class CurveUtils
    {
        /// <summary>The end point, or null for a missing or unbound curve.</summary>
        public static XYZ GetEndPoint(Curve curve, int index)
        {
            return curve == null || !curve.IsBound ? null : curve.GetEndPoint(index);
        }

        public static XYZ GetMiddlePointOfCurve(this Curve curve)
        {
            return curve.Evaluate(0.5, true);
        }

        /// <summary>Unit tangent of the arc at the point, in the arc's direction.</summary>
        public static XYZ GetArcTangetVectorAtPoint(Arc arc, XYZ point)
        {
            return arc.Normal.CrossProduct(point - arc.Center).Normalize();
        }

        public static Curve GetNearestCurveToPoint(XYZ point, List<Curve> curves)
        {
            return curves.OrderBy(c => c.Project(point).Distance).FirstOrDefault();
        }

        /// <summary>End points and/or tessellation points of the curves, optionally without repeats.</summary>
        public static List<XYZ> GetPointsOfCurves(this List<Curve> curves, bool distinct, bool endPoints = true, bool tessellate = false)
        {
            var points = new List<XYZ>();
            foreach (Curve c in curves)
            {
                if (endPoints)
                    points.AddRange(new[] { c.GetEndPoint(0), c.GetEndPoint(1) });
                if (tessellate)
                    points.AddRange(c.Tessellate());
            }
            return distinct ? points.GetDistinctPoints() : points;
        }

        public static bool IsCurvesEqualAnyDirection(Curve c1, Curve c2, double tolerance)
        {
            XYZ a0 = c1.GetEndPoint(0), a1 = c1.GetEndPoint(1), b0 = c2.GetEndPoint(0), b1 = c2.GetEndPoint(1);
            bool ends = (a0.IsAlmostEqualTo(b0, tolerance) && a1.IsAlmostEqualTo(b1, tolerance)) || (a0.IsAlmostEqualTo(b1, tolerance) && a1.IsAlmostEqualTo(b0, tolerance));
            return ends && c1.Evaluate(0.5, true).IsAlmostEqualTo(c2.Evaluate(0.5, true), tolerance);
        }

        /// <summary>The curves' directions are parallel, either way round, within the tolerance.</summary>
        public static bool AreParallel(this Curve c1, Curve c2, double tolerance)
        {
            return c1.GetVectorOfCurve().CrossProduct(c2.GetVectorOfCurve()).GetLength() < tolerance;
        }

        public static bool IsOnCurve(Curve curve, XYZ point, double tolerance)
        {
            return curve.Project(point).Distance < tolerance;
        }

        public static bool IsOnCurveAndNotEndPoint(Curve curve, XYZ point, double tolerance)
        {
            return IsOnCurve(curve, point, tolerance) && !curve.GetEndPoint(0).IsAlmostEqualTo(point, tolerance) && !curve.GetEndPoint(1).IsAlmostEqualTo(point, tolerance);
        }

        public static bool AreConnectedInEndPoint(Curve c1, Curve c2, XYZ point)
        {
            return HasEndPoint(c1, point, DoubleUtilities.Tolerance) && HasEndPoint(c2, point, DoubleUtilities.Tolerance);
        }

        private static bool HasEndPoint(Curve curve, XYZ point, double tolerance)
        {
            return curve.GetEndPoint(0).IsAlmostEqualTo(point, tolerance) || curve.GetEndPoint(1).IsAlmostEqualTo(point, tolerance);
        }

        /// <summary>One line over two collinear pieces: from the first's far end to the second's far end.</summary>
        public static Curve ConnectCurves(this Curve c1, Curve c2)
        {
            var points = new List<XYZ> { c1.GetEndPoint(0), c1.GetEndPoint(1), c2.GetEndPoint(0), c2.GetEndPoint(1) }.GetMostDistantTwoPoints();
            return LineUtils.NewLineBound(points[0], points[1]);
        }

        /// <summary>Collinear curves that share an end point are merged into one.</summary>
        public static List<Curve> ConnectecConnectedParallelCurves(this List<Curve> curves)
        {
            var result = new List<Curve>(curves);
            for (int i = 0; i < result.Count; i++)
                for (int j = i + 1; j < result.Count; j++)
                    if (result[i].AreParallel(result[j], DoubleUtilities.Tolerance) && result[i].GetConnectionPoint(result[j], DoubleUtilities.Tolerance) != null)
                    {
                        result[i] = result[i].ConnectCurves(result[j]);
                        result.RemoveAt(j);
                        j = i;
                    }
            return result;
        }

        /// <summary>The curve extended (shortened when negative) by the lengths at its start and end.</summary>
        public static Curve LenthenCurve(this Curve curve, double atStart, double atEnd)
        {
            if (curve is Line line)
                return LineUtils.LengthenLine(line, atStart, atEnd);
            var arc = (Arc)curve.Clone();
            arc.MakeBound(curve.GetEndParameter(0) - atStart / ((Arc)curve).Radius, curve.GetEndParameter(1) + atEnd / ((Arc)curve).Radius);
            return arc;
        }

        /// <summary>The curve's direction turned so its first non-zero coordinate is positive.</summary>
        public static XYZ GetVectorOfCurveByToPositiveDirection(this Curve curve)
        {
            XYZ v = curve.GetVectorOfCurve();
            double first = Math.Abs(v.X) > 1e-9 ? v.X : Math.Abs(v.Y) > 1e-9 ? v.Y : v.Z;
            return first < 0 ? v.Negate() : v;
        }

        /// <summary>Angle between the line and the horizontal (XY) plane, in [0, PI/2].</summary>
        public static double GetAngleWithHorizontalPlain(this Line line)
        {
            return Math.Asin(Math.Min(1, Math.Abs(line.Direction.Z)));
        }

        /// <summary>The end point the two curves share, or null.</summary>
        public static XYZ GetConnectionPoint(this Curve c1, Curve c2, double tolerance)
        {
            return new[] { c1.GetEndPoint(0), c1.GetEndPoint(1) }.FirstOrDefault(p => HasEndPoint(c2, p, tolerance));
        }

        /// <summary>Vector from the point (an end of the curve) to the curve's other end.</summary>
        public static XYZ GetVectorFromPoint(this Curve curve, XYZ point, bool normalize = true)
        {
            XYZ p0 = curve.GetEndPoint(0), p1 = curve.GetEndPoint(1);
            XYZ v = p0.DistanceTo(point) <= p1.DistanceTo(point) ? p1 - p0 : p0 - p1;
            return normalize ? v.Normalize() : v;
        }

        public static IEnumerable<XYZ> GetCurvePointsAll(this Curve curve)
        {
            return curve.Tessellate();
        }

        public static List<Curve> GetCurvesTransformed(this List<Curve> curves, Transform transform)
        {
            return curves.Select(c => c.CreateTransformed(transform)).ToList();
        }

        /// <summary>The first two curves, one from each list, that meet at an end point without being parallel.</summary>
        public static void FindConnectedCurves(this List<Curve> curves, List<Curve> others, ref Curve first, ref Curve second)
        {
            foreach (Curve c1 in curves)
                foreach (Curve c2 in others)
                    if (c1 != c2 && c1.GetConnectionPoint(c2, 1e-4) != null && !c1.AreParallel(c2, DoubleUtilities.Tolerance))
                    {
                        first = c1;
                        second = c2;
                        return;
                    }
        }

        public static Outline GetOutline(this List<Curve> curves)
        {
            List<XYZ> points = curves.SelectMany(c => c.Tessellate()).ToList();
            return new Outline(new XYZ(points.Min(p => p.X), points.Min(p => p.Y), points.Min(p => p.Z)),
                new XYZ(points.Max(p => p.X), points.Max(p => p.Y), points.Max(p => p.Z)));
        }

        public static Outline GeOutline(this CurveArray curves)
        {
            return curves.ToList().GetOutline();
        }

        public static List<Curve> ToList(this CurveArray curves)
        {
            return curves.Cast<Curve>().ToList();
        }
    }
}
