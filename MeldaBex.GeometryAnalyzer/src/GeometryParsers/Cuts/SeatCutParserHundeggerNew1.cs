using System.Collections.Generic;
using System.Linq;
using MeldaBex.Geometry;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts.CutTypes;
using MeldaBex.GeometryAnalyzer.Models;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts
{
    /// <summary>
    /// Seat cuts for the Hundegger output. The geometry is the general seat parser's; Hundegger
    /// places the notch by the middle of its bottom line and takes its angle from the beam
    /// direction to the notch's left side line, in the plane of the cut side, so a square notch
    /// has a right angle, as the Hundegger housing has.
    /// </summary>
    public class SeatCutParserHundeggerNew1 : ICutParser
    {
        public List<ICut> Calculate(IParsedBeam beamM, CutInfo cut)
        {
            List<ICut> cuts = new GeneralSeatCutParser().Calculate(beamM, cut);
            foreach (SeatCut sc in cuts.OfType<SeatCut>())
            {
                sc.DistanceFromStart = CutParsingHelperUtils.DistanceFromStart(sc.InsertionPoint, beamM.BP.StartPlaneForDistance);
                sc.Angle = beamM.LoctionLineDirection().AngleOnPlaneTo(sc.LeftSideCenterFaceCurve.GetVectorOfCurve(), sc.CutPositionPlane.Normal).RecalculateAngle();
            }
            return cuts.OfType<SeatCut>().Cast<ICut>().ToList();
        }
    }
}
