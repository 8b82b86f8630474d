using Autodesk.Revit.DB;

namespace MeldaBex.GeometryAnalyzer.ValueObjects
{
    /// <summary>An orthonormal frame: a normal and the two in-plane directions.</summary>
    public class FrameVectorBase
    {
        public XYZ Normal { get; set; }
        public XYZ LeftToRight { get; set; }
        public XYZ BottomToTop { get; set; }

        public static FrameVectorBase Create(XYZ normal, XYZ x, XYZ y)
        {
            return new FrameVectorBase { Normal = normal, LeftToRight = x, BottomToTop = y };
        }
    }
}
