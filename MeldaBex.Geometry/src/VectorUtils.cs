using System;
using Autodesk.Revit.DB;
using MeldaBex.Utilities;

namespace MeldaBex.Geometry
{
    public static class VectorUtils
    {
        public static bool AreParallel(XYZ v1, XYZ v2)
        {
            return v1.Normalize().CrossProduct(v2.Normalize()).GetLength().IsDoublesEqual(0);
        }

        public static XYZ GetCrossProduct(this XYZ v1, XYZ v2)
        {
            return v1.CrossProduct(v2);
        }

        /// <summary>Unit vector from one point to the other.</summary>
        public static XYZ GetVector(this XYZ from, XYZ to)
        {
            return (to - from).Normalize();
        }

        /// <summary>Unit direction of the curve from its start to its end.</summary>
        public static XYZ GetVectorOfCurve(this Curve curve)
        {
            if (curve is Line line && !line.IsBound)
                return line.Direction;
            return GetVector(curve.GetEndPoint(0), curve.GetEndPoint(1));
        }

        /// <summary>The vector's component in the plane.</summary>
        public static XYZ GetVectorOnPlane(this XYZ v, Plane plane)
        {
            return v - plane.Normal * v.DotProduct(plane.Normal);
        }

        public static bool IsVectorsEqualAnySide(XYZ v1, XYZ v2)
        {
            return v1.IsAlmostEqualTo(v2) || v1.IsAlmostEqualTo(v2.Negate());
        }

        public static bool IsVectorsEqualAnySideByPointCompare(XYZ v1, XYZ v2)
        {
            return v1.IsTwoPointsEqualByDoubleComparison(v2) || v1.IsTwoPointsEqualByDoubleComparison(v2.Negate());
        }

        /// <summary>
        /// True when v lies to the left of <paramref name="by"/> seen along the normal, that is
        /// clockwise from it about the normal (CutsRecognizeUtils' left and right faces and the
        /// birdsmouth bevel rest on this sense).
        /// </summary>
        public static bool isOnTheLeftByPlane(XYZ v, XYZ by, XYZ normal)
        {
            return by.CrossProduct(v).DotProduct(normal) < -DoubleUtilities.Tolerance;
        }

        /// <summary>Angle between the carrier lines of the vectors, in [0, PI/2].</summary>
        public static double GetSmallestAngle(this XYZ v1, XYZ v2)
        {
            double angle = v1.AngleTo(v2);
            return Math.Min(angle, Math.PI - angle);
        }

        public static bool IsVertical(this XYZ v)
        {
            return AreParallel(v, XYZ.BasisZ);
        }

        public static bool IsVectorsPerpendicular(this XYZ v1, XYZ v2)
        {
            return v1.Normalize().DotProduct(v2.Normalize()).IsDoublesEqual(0);
        }

        public static bool IsVectorPointingToSide(XYZ v, XYZ side, double tolerance)
        {
            return v.DotProduct(side) > tolerance;
        }

        /// <summary>Distance from p0 to p1 measured along the direction, or the fallback when p1 lies behind p0.</summary>
        public static double GetDistanceByVector(XYZ p0, XYZ p1, XYZ direction, double fallback)
        {
            double distance = (p1 - p0).DotProduct(direction.Normalize());
            return distance.IsMoreOrEqual(0) ? distance : fallback;
        }
    }
}
