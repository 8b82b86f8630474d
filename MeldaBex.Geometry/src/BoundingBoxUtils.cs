using Autodesk.Revit.DB;

namespace MeldaBex.Geometry
{
    public static class BoundingBoxUtils
    {
        /// <summary>The centre of the element's model bounding box, or null when it has none.</summary>
        public static XYZ GetBoundingBoxMidPoint(Element element)
        {
            BoundingBoxXYZ box = element.get_BoundingBox(null);
            return box == null ? null : (box.Min + box.Max) / 2;
        }
    }
}
