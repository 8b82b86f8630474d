using Autodesk.Revit.DB;

namespace MeldaBex.Geometry
{
    public static class LocationUtils
    {
        /// <summary>The element's location curve, or null when it is placed by a point or has no location.</summary>
        public static LocationCurve GetLocationCurve(Element element)
        {
            return element.Location as LocationCurve;
        }

        public static Curve GetLocationCurveCurve(Element element)
        {
            return GetLocationCurve(element)?.Curve;
        }

        /// <summary>The location curve when it is a line, else null.</summary>
        public static Line GetLocationCurveLine(Element element)
        {
            return GetLocationCurveCurve(element) as Line;
        }

        /// <summary>Unit direction from the start to the end of the location curve.</summary>
        public static XYZ GetVectorOfElementLocationLine(Element element)
        {
            Curve curve = GetLocationCurveCurve(element);
            return (curve.GetEndPoint(1) - curve.GetEndPoint(0)).Normalize();
        }

        /// <summary>The location point, or the middle of the location curve; null when the element has neither.</summary>
        public static XYZ GelLocationMiddlePoint(Element element)
        {
            if (element.Location is LocationPoint point)
            {
                return point.Point;
            }
            return GetLocationCurveCurve(element)?.Evaluate(0.5, true);
        }

        /// <summary>The location point, or null when the element is not placed by a point.</summary>
        public static XYZ GetLocationPointPoint(this Element element)
        {
            return (element.Location as LocationPoint)?.Point;
        }
    }
}
