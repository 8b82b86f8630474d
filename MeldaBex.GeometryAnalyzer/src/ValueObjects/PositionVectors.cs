using Autodesk.Revit.DB;

namespace MeldaBex.GeometryAnalyzer.ValueObjects
{
    /// <summary>The outward directions of a beam's six sides.</summary>
    public class PositionVectors
    {
        public XYZ Front { get; set; }
        public XYZ Back { get; set; }
        public XYZ Left { get; set; }
        public XYZ Right { get; set; }
        public XYZ Top { get; set; }
        public XYZ Bottom { get; set; }

        /// <summary>The same directions as a frame: left to right, bottom to top, and the front as normal.</summary>
        public FrameVectorBase FrameVectorsBase
        {
            get { return FrameVectorBase.Create(Front, Right, Top); }
        }
    }
}
