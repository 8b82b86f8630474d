using MeldaBex.GeometryAnalyzer.Enums;
using MeldaBex.GeometryAnalyzer.Models;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts.CutTypes
{
    /// <summary>
    /// A V cut at a beam end: the end it opens to, the side it is measured from, and the angles
    /// and bevels of its two faces in radians.
    /// </summary>
    public class VCutOperation : CutBase
    {
        public VCutOperation(CutInfo cutData) : base(cutData)
        {
        }

        public VectorDirection Orientation { get; set; }
        public CutPosition ReferenceSide { get; set; }
        public double CutCenterDistanceFromRightSide { get; set; }
        public double Angle1 { get; set; }
        public double Angle2 { get; set; }
        public double Bevel1 { get; set; }
        public double Bevel2 { get; set; }
    }
}
