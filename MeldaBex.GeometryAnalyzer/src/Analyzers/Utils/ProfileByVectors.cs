using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using MeldaBex.Geometry;

namespace MeldaBex.GeometryAnalyzer.Analyzers.Utils
{
    /// <summary>
    /// The outline of a planar face in a frame of two in-plane directions: its outer loop and
    /// each inner loop (an opening) with the polygon that tells whether a point is inside it.
    /// </summary>
    public class ProfileByVectors
    {
        public Plane P { get; set; }
        /// <summary>Left to right and bottom to top in the face.</summary>
        public XYZ XVector { get; set; }
        public XYZ YVector { get; set; }
        public List<Curve> ContourLoop { get; set; } = new List<Curve>();
        public List<Tuple<ProfileLoop, LoopPolygon>> ClosedLoopsOfFace { get; set; } = new List<Tuple<ProfileLoop, LoopPolygon>>();
        /// <summary>The transform last applied; null while none is.</summary>
        public Transform AppliedTransform { get; set; }

        /// <summary>
        /// Every line of the loops is turned to run left to right, or bottom to top when it runs
        /// straight up the face.
        /// </summary>
        public void MakeCurvesGoToRightAndTop()
        {
            ContourLoop = ContourLoop.Select(GoRightAndTop).ToList();
            foreach (var loop in ClosedLoopsOfFace)
                loop.Item1.Profile = loop.Item1.Profile.Select(GoRightAndTop).ToList();
        }

        private Curve GoRightAndTop(Curve curve)
        {
            if (!(curve is Line line))
                return curve;
            double x = line.Direction.DotProduct(XVector);
            bool reverse = Math.Abs(x) > 1e-9 ? x < 0 : line.Direction.DotProduct(YVector) < 0;
            return reverse ? LineUtils.NewLineBound(line.GetEndPoint(1), line.GetEndPoint(0)) : line;
        }

        /// <summary>Moves the plane, the directions and all the loops by the transform.</summary>
        public void ApplyTransform(Transform transform)
        {
            AppliedTransform = transform;
            P = P.GetPlaneTransformed(transform);
            XVector = transform.OfVector(XVector);
            YVector = transform.OfVector(YVector);
            ContourLoop = ContourLoop.GetCurvesTransformed(transform);
            foreach (var loop in ClosedLoopsOfFace)
            {
                loop.Item1.Profile = loop.Item1.Profile.GetCurvesTransformed(transform);
                loop.Item2.ApplyTransform(transform);
            }
        }
    }

    /// <summary>The curves of one closed loop of a face.</summary>
    public class ProfileLoop
    {
        public List<Curve> Profile { get; set; }
    }

    /// <summary>A closed loop as a polygon of its vertices in the plane of its face.</summary>
    public class LoopPolygon
    {
        private List<XYZ> _points;
        private XYZ _normal;

        public LoopPolygon(List<XYZ> points, XYZ normal)
        {
            _points = points;
            _normal = normal;
        }

        /// <summary>
        /// Even-odd test in the plane of the loop. With onPlaneOnly a point off that plane is
        /// outside; otherwise it is projected on the plane first. boundaryInside says whether a
        /// point on the loop counts as inside.
        /// </summary>
        public bool IsPointInPolygon(XYZ point, bool onPlaneOnly, bool boundaryInside)
        {
            Plane plane = _normal.NewPlane(_points[0]);
            if (onPlaneOnly && Math.Abs(point.GetDistanceToPlaneWithRegardOfPlaneNormal(plane)) > PlaneUtils.TRESHOLD)
                return false;
            XYZ x = (_points[1] - _points[0]).Normalize();
            XYZ y = _normal.CrossProduct(x);
            Func<XYZ, UV> uv = p => new UV((p - _points[0]).DotProduct(x), (p - _points[0]).DotProduct(y));
            UV q = uv(point);
            List<UV> poly = _points.Select(uv).ToList();
            bool inside = false;
            for (int i = 0, j = poly.Count - 1; i < poly.Count; j = i++)
            {
                UV a = poly[j], b = poly[i];
                double cross = (b.U - a.U) * (q.V - a.V) - (b.V - a.V) * (q.U - a.U);
                double dot = (q.U - a.U) * (b.U - a.U) + (q.V - a.V) * (b.V - a.V);
                double len2 = (b.U - a.U) * (b.U - a.U) + (b.V - a.V) * (b.V - a.V);
                if (Math.Abs(cross) < 1e-9 && dot >= -1e-9 && dot <= len2 + 1e-9)
                    return boundaryInside;
                if ((a.V > q.V) != (b.V > q.V) && q.U < a.U + (q.V - a.V) * (b.U - a.U) / (b.V - a.V))
                    inside = !inside;
            }
            return inside;
        }

        public void ApplyTransform(Transform transform)
        {
            _points = _points.Select(transform.OfPoint).ToList();
            _normal = transform.OfVector(_normal);
        }
    }
}
