using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace MeldaBex.Geometry
{
    public static class LineUtils
    {
        /// <summary>Same start and same end point (a reversed line is another line).</summary>
        public static bool AreLinesEqual(Line l1, Line l2)
        {
            return l1.GetEndPoint(0).IsAlmostEqualTo(l2.GetEndPoint(0)) && l1.GetEndPoint(1).IsAlmostEqualTo(l2.GetEndPoint(1));
        }

        /// <summary>Throws when the points are too close for a line.</summary>
        public static Line NewLineBound(XYZ p0, XYZ p1)
        {
            return Line.CreateBound(p0, p1);
        }

        public static Line NewLineUnbound(XYZ origin, XYZ direction)
        {
            return Line.CreateUnbound(origin, direction);
        }

        /// <summary>Bound line from p0 to p1, or the unbound line through them.</summary>
        public static Line NewLine(XYZ p0, XYZ p1, bool bound)
        {
            return bound ? NewLineBound(p0, p1) : NewLineUnbound(p0, p1 - p0);
        }

        public static Line MakeLineUnbound(this Line line)
        {
            var unbound = (Line)line.Clone();
            unbound.MakeUnbound();
            return unbound;
        }

        /// <summary>The line extended by the given lengths before its start and after its end.</summary>
        public static Line LengthenLine(Line line, double atStart, double atEnd)
        {
            return NewLineBound(line.GetEndPoint(0) - line.Direction * atStart, line.GetEndPoint(1) + line.Direction * atEnd);
        }

        /// <summary>The line extended, at the nearer end, to reach the point's projection.</summary>
        public static Line LengthenLineToPoint(Line line, XYZ point)
        {
            XYZ p = ProjectionUtils.GetPointProjectedWith90Deg(line, point), p0 = line.GetEndPoint(0), p1 = line.GetEndPoint(1);
            double t = (p - p0).DotProduct(line.Direction);
            if (t < 0)
                return NewLineBound(p, p1);
            return t > line.Length ? NewLineBound(p0, p) : line;
        }

        /// <summary>End points of the lines, skipping missing lines.</summary>
        public static List<XYZ> GetPointsOfCurves(List<Line> lines)
        {
            return lines.Where(l => l != null).SelectMany(l => new[] { l.GetEndPoint(0), l.GetEndPoint(1) }).ToList();
        }

        /// <summary>The line, reversed when it points against the direction.</summary>
        public static Line MakeLineGoDirection(this Line line, XYZ direction)
        {
            return line.Direction.DotProduct(direction) < 0 ? NewLineBound(line.GetEndPoint(1), line.GetEndPoint(0)) : line;
        }

        public static XYZ GetPointProjectedPerpendicular(this Line line, XYZ point)
        {
            return ProjectionUtils.GetPointProjectedWith90Deg(line, point);
        }

        public static List<XYZ> GetPointsProjectedPerpendicular(this Line line, List<XYZ> points)
        {
            return points.Select(p => GetPointProjectedPerpendicular(line, p)).ToList();
        }

        /// <summary>A copy moved by the vector; null when there is no line or vector.</summary>
        public static Curve MoveLine(Line line, XYZ vector)
        {
            if (line == null || vector == null)
                return null;
            return line.CreateTransformed(Transform.CreateTranslation(vector));
        }

        public static Line GetLineTransformed(this Transform transform, Line line)
        {
            return (Line)line.CreateTransformed(transform);
        }
    }
}
