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

        /// <summary>The frame as the six side directions, the normal being the front.</summary>
        public PositionVectors GetPV(XYZ normal)
        {
            return new PositionVectors
            {
                Front = normal,
                Back = normal.Negate(),
                Right = LeftToRight,
                Left = LeftToRight.Negate(),
                Top = BottomToTop,
                Bottom = BottomToTop.Negate()
            };
        }

        /// <summary>Turns the frame by the transform, as a face brought in from a link is.</summary>
        public void GetTransformTo(Transform transform)
        {
            Normal = transform.OfVector(Normal);
            LeftToRight = transform.OfVector(LeftToRight);
            BottomToTop = transform.OfVector(BottomToTop);
        }
    }
}
