using Autodesk.Revit.DB;

namespace MeldaBex.Geometry
{
    public static class ProjectionUtils
    {
        public static XYZ PointProjectionOnPlane(Plane plane, XYZ point)
        {
            return PointProjectionOnPlane(plane.Normal, plane.Origin, point);
        }

        public static XYZ PointProjectionOnPlane(XYZ normal, XYZ origin, XYZ point)
        {
            XYZ n = normal.Normalize();
            return point - n * (point - origin).DotProduct(n);
        }

        /// <summary>Foot of the perpendicular from the point to the line's carrier.</summary>
        public static XYZ GetPointProjectedWith90Deg(Line line, XYZ point)
        {
            return line.Origin + line.Direction * (point - line.Origin).DotProduct(line.Direction);
        }

        /// <summary>Nearest point of the curve within its bounds.</summary>
        public static XYZ GetPointProjected(Curve curve, XYZ point)
        {
            return curve.Project(point)?.XYZPoint;
        }

        /// <summary><paramref name="line"/>'s carrier limited to the span of <paramref name="onto"/>.</summary>
        public static Line LineProjectationOnLine(Line onto, Line line)
        {
            return LineUtils.NewLineBound(GetPointProjectedWith90Deg(line, onto.GetEndPoint(0)), GetPointProjectedWith90Deg(line, onto.GetEndPoint(1)));
        }

        /// <summary>The curve projected onto the plane, or null when it degenerates.</summary>
        public static Curve CurveProjectionOnPlane(Curve curve, Plane plane)
        {
            try
            {
                XYZ p0 = PointProjectionOnPlane(plane, curve.GetEndPoint(0));
                XYZ p1 = PointProjectionOnPlane(plane, curve.GetEndPoint(1));
                if (curve is Line)
                    return LineUtils.NewLineBound(p0, p1);
                return Arc.Create(p0, p1, PointProjectionOnPlane(plane, curve.Evaluate(0.5, true)));
            }
            catch
            {
                return null;
            }
        }
    }
}
