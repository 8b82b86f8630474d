using System.Collections.Generic;
using Autodesk.Revit.DB;
using MeldaBex.GeometryAnalyzer.Enums;
using MeldaBex.GeometryAnalyzer.Models;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts.CutTypes
{
    /// <summary>
    /// One machining step on a beam side (a housing or a seat): where it starts, how deep, long
    /// and wide it is, and its angles in radians.
    /// </summary>
    public class MachineOperation : CutBase
    {
        public MachineOperation(CutInfo cutData) : base(cutData)
        {
        }

        /// <summary>The faces of the cut the operation was read from.</summary>
        public List<FaceInfo> CutFaces { get { return CutData.CutFaces; } }

        public CutPosition CutSidePosition { get; set; }
        public FaceInfo DepthFace { get; set; }
        public XYZ InsertionPoint { get; set; }

        public double Depth { get; set; }
        public double Angle { get; set; }
        public double RotationAngle { get; set; }
        public double Bevel { get; set; }
        public double CutLenght { get; set; }
        public double CutWidth { get; set; }
        /// <summary>Distance of the operation from the reference side across the beam.</summary>
        public double CrossMeas1 { get; set; }
    }
}
