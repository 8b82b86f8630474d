using Autodesk.Revit.DB;
using MeldaBex.GeometryAnalyzer.Enums;
using MeldaBex.GeometryAnalyzer.Models;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts.CutTypes
{
    /// <summary>
    /// A seat notch: its side and the planes around it, the centre face and the faces flanking
    /// it, the notch outline on the beam's side planes, and its sizes.
    /// </summary>
    public class SeatCut : CutBase
    {
        public SeatCut(CutInfo cutData) : base(cutData)
        {
        }

        public CutPosition CutPosition { get; set; }

        public Plane LeftSidePlane { get; set; }
        public Plane RightSidePlane { get; set; }
        public Plane CutPositionPlane { get; set; }

        public FaceInfo CenterFace { get; set; }
        public FaceInfo LeftFace { get; set; }
        public FaceInfo RightFace { get; set; }

        public Curve LeftSideCenterFaceCurve { get; set; }
        public Curve RightSideCenterFaceCurve { get; set; }
        public Curve TopSideCenterFaceCurve { get; set; }
        public Curve BottomSideCenterFaceCurve { get; set; }

        public XYZ InsertionPoint { get; set; }
        public XYZ DepthPoint { get; set; }

        public double CutWidth { get; set; }
        public double CutLenght { get; set; }
        public double CutDepth { get; set; }
        /// <summary>In radians.</summary>
        public double Angle { get; set; }
    }
}
