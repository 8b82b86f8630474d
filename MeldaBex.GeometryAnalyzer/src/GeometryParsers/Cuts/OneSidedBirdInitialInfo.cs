using Autodesk.Revit.DB;
using MeldaBex.GeometryAnalyzer.Models;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts
{
    /// <summary>
    /// What recognising a one-sided birdsmouth found: its main, left and right faces, the edge
    /// they meet in, their in-face vectors (as found and laid on the angle plane), the side plane
    /// it sits on, the plane its angles are measured in, and its bevel in radians.
    /// </summary>
    internal class OneSidedBirdInitialInfo
    {
        public FaceInfo MainFI { get; set; }
        public FaceInfo FL { get; set; }
        public FaceInfo FR { get; set; }
        public Line ConnectionLine { get; set; }
        public XYZ VonFL { get; set; }
        public XYZ VonFR { get; set; }
        public XYZ VonFLP { get; set; }
        public XYZ VonFRP { get; set; }
        public XYZ VForBevel { get; set; }
        public Plane PositionPlane { get; set; }
        public Plane AnglePlane { get; set; }
        public double BevelAngle { get; set; }
    }
}
