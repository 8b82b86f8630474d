using MeldaBex.GeometryAnalyzer.Enums;
using MeldaBex.GeometryAnalyzer.Models;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts.CutTypes
{
    /// <summary>
    /// A one-sided birdsmouth on a hip or valley rafter: the side it is on, its bevel and angle to
    /// the right side in radians, its height and its seat widths.
    /// </summary>
    public class BirdMouthHipValley : CutBase
    {
        public BirdMouthHipValley(CutInfo cutData) : base(cutData)
        {
        }

        public VectorDirection Orientation { get; set; }
        public CutPosition CutPosition { get; set; }
        public double Bevel { get; set; }
        public double AngleRight { get; set; }
        public double CutCenterDistanceFromRightSide { get; set; }
        public double RidgeHeight { get; set; }
        public double PurlinRight { get; set; }
        public double PurlinLeft { get; set; }
    }
}
