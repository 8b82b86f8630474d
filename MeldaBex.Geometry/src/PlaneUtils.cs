using System;
using System.Linq;
using Autodesk.Revit.DB;
using MeldaBex.Utilities;

namespace MeldaBex.Geometry
{
    public static class PlaneUtils
    {
        /// <summary>Distance under which a point counts as lying on a plane.</summary>
        public const double TRESHOLD = 0.001;

        public static Plane NewPlane(this XYZ normal, XYZ origin)
        {
            return Plane.CreateByNormalAndOrigin(normal, origin);
        }

        /// <summary>
        /// Signed distance from the point to the plane along the plane's normal: positive behind the
        /// plane (inside a box whose planes face outward), negative in front of it.
        /// </summary>
        public static double GetDistanceToPlaneWithRegardOfPlaneNormal(this XYZ point, Plane plane)
        {
            return (plane.Origin - point).DotProduct(plane.Normal);
        }

        private static bool IsPointOnPlane(XYZ point, Plane plane, double tolerance = TRESHOLD)
        {
            return Math.Abs(GetDistanceToPlaneWithRegardOfPlaneNormal(point, plane)) < tolerance;
        }

        public static bool LineLiesOnThePlane(Plane plane, Curve curve)
        {
            return curve.Tessellate().All(p => IsPointOnPlane(p, plane));
        }

        public static bool IsCurveOnPlaneByAtleasOneEndPoint(Plane plane, Curve curve)
        {
            return IsPointOnPlane(curve.GetEndPoint(0), plane) || IsPointOnPlane(curve.GetEndPoint(1), plane);
        }

        /// <summary>All the face's edges lie on the plane; with <paramref name="sameNormal"/> the face must also face the plane's way.</summary>
        public static bool IsFaceOnPlane(this Face face, Plane plane, bool sameNormal = false, double tolerance = TRESHOLD)
        {
            if (sameNormal && !FaceUtils.GetNormal(face, null, true).IsAlmostEqualTo(plane.Normal, tolerance))
                return false;
            return face.GetEdgesAsCurves().All(c => c.Tessellate().All(p => IsPointOnPlane(p, plane, tolerance)));
        }

        /// <summary>
        /// The point lies on the side the normal points to. With <paramref name="checkOnPlane"/> a point
        /// on the plane is told apart and is not in front (BoundingPlanes.IsPointInside then keeps the
        /// crossing points FindIntersectingPlanes tests); without, it counts as in front.
        /// </summary>
        public static bool IsPointInFrontOfPlaneByNormal(this XYZ point, Plane plane, bool checkOnPlane)
        {
            double distance = -GetDistanceToPlaneWithRegardOfPlaneNormal(point, plane);
            return checkOnPlane ? distance > DoubleUtilities.Tolerance : distance.IsMoreOrEqual(0);
        }

        public static bool IsTheSamePlane(Plane p1, Plane p2)
        {
            return VectorUtils.AreParallel(p1.Normal, p2.Normal) && IsPointOnPlane(p2.Origin, p1);
        }

        public static Plane GetPlaneTransformed(this Plane plane, Transform transform)
        {
            return Plane.CreateByNormalAndOrigin(transform.OfVector(plane.Normal), transform.OfPoint(plane.Origin));
        }
    }
}
