using Autodesk.Revit.DB;
using MeldaBex.GeometryAnalyzer.Models;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts.CutTypes
{
    /// <summary>
    /// A mortise (a slot with rounded ends) sunk into a beam side: where it is, the planes it is
    /// measured from, its sizes and its centre lines along and across the slot.
    /// </summary>
    public class MortiseCut : CutBase
    {
        public MortiseCut(CutInfo cutData) : base(cutData)
        {
        }

        public XYZ InsertionPoint { get; set; }
        public XYZ DepthPoint { get; set; }

        public Plane CutPositionPlane { get; set; }
        public Plane LeftSidePlane { get; set; }
        public Plane RightSidePlane { get; set; }

        public double DistanceFromReferenceSide { get; set; }
        public double CutDepth { get; set; }
        public double CornerRadius { get; set; }
        public double CutWidth { get; set; }
        public double CutLenght { get; set; }
        /// <summary>In radians.</summary>
        public double Angle { get; set; }

        public Curve LengthCurve { get; set; }
        public Curve WidthCurve { get; set; }
    }
}
