using System.Diagnostics;
using Autodesk.Revit.DB;

namespace MeldaBex.Geometry
{
    /// <summary>Debug drawing: the geometry is written to the debug output, one line a curve.</summary>
    public static class DrawUtils
    {
        public static void DrawVector(Document doc, XYZ origin, XYZ vector)
        {
            Debug.WriteLine($"{doc?.Title}: vector {origin} -> {origin + vector}");
        }

        public static void DrawFaceEadges(Document doc, Face face)
        {
            foreach (Curve c in face.GetEdgesAsCurves())
                Debug.WriteLine($"{doc?.Title}: edge {c.GetEndPoint(0)} -> {c.GetEndPoint(1)}");
        }
    }
}
