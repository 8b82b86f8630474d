using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace MeldaBex.Geometry
{
    public static class FaceUtils
    {
        /// <summary>Mean of the face's vertices, brought onto the face where it projects; transformed when a transform is given.</summary>
        public static XYZ GetFaceCenter(this Face face, Transform transform = null)
        {
            XYZ mean = face.GetPointsOfFaceEadges().GetMeanPoint();
            XYZ center = face.Project(mean)?.XYZPoint ?? mean;
            return transform == null ? center : transform.OfPoint(center);
        }

        /// <summary>The face normal at its centre, transformed when a transform is given.</summary>
        public static XYZ GetNormal(Face face, Transform transform, bool normalize)
        {
            IntersectionResult r = face.Project(face.GetFaceCenter());
            XYZ normal = face.ComputeNormal(r != null ? r.UVPoint : new UV(0, 0));
            if (transform != null)
                normal = transform.OfVector(normal);
            return normalize ? normal.Normalize() : normal;
        }

        /// <summary>Every vertex of <paramref name="other"/> lies on <paramref name="face"/>.</summary>
        public static bool IsOnFace(Face face, Face other)
        {
            return other.GetPointsOfFaceEadges().All(p => IsPointOnFace(face, p));
        }

        /// <summary>The curve's ends and middle lie on the face.</summary>
        public static bool IsOnFace(Face face, Curve curve)
        {
            return IsPointOnFace(face, curve.GetEndPoint(0)) && IsPointOnFace(face, curve.GetEndPoint(1)) && IsPointOnFace(face, curve.Evaluate(0.5, true));
        }

        private static bool IsPointOnFace(Face face, XYZ point)
        {
            IntersectionResult r = face.Project(point);
            return r != null && r.Distance < PlaneUtils.TRESHOLD;
        }

        public static bool IsOnFaceByPointDoubleCompare(Face face, Face other)
        {
            return other.GetPointsOfFaceEadges().All(p => PointUtils.IsPointOnFaceByPointDoubleCompare(face, p));
        }

        public static List<Curve> GetEdgesAsCurves(this Face face)
        {
            var curves = new List<Curve>();
            foreach (EdgeArray loop in face.EdgeLoops)
                foreach (Edge e in loop)
                    curves.Add(e.AsCurve());
            return curves;
        }

        /// <summary>The distinct end points of the face's edges.</summary>
        public static List<XYZ> GetPointsOfFaceEadges(this Face face)
        {
            return face.GetEdgesAsCurves().GetPointsOfCurves(true);
        }

        public static XYZ GetNotTransformedOrigin(this CylindricalFace face)
        {
            return face.Origin;
        }
    }
}
