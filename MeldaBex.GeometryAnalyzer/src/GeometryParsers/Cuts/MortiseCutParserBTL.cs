/*
 * Adapts general mortise results to BTL conventions. Each MortiseCut is re-based at the start of
 * its length curve, and its distance from start, distance from the right side plane and angle are
 * recomputed for that point. Results that are not a MortiseCut are dropped.
 */
using MeldaBex.Geometry;
using MeldaBex.GeometryAnalyzer.Enums;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts.CutTypes;
using MeldaBex.GeometryAnalyzer.Models;
using MeldaBex.Utilities;
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts
{
    public class MortiseCutParserBTL : ICutParser
    {
        public List<ICut> Calculate(IParsedBeam beamM, CutInfo cut)
        {
            try
            {
                GeneralMortiseCutParser generalMortiseCutParser = new GeneralMortiseCutParser();
                List<ICut> cuts = generalMortiseCutParser.Calculate(beamM, cut);
                if (!cuts.IsNullOrEmptyIList())
                {
                    List<ICut> output = new List<ICut>();
                    foreach (ICut item in cuts)
                    {
                        if(item is MortiseCut mortiseCut)
                        {
                            // The general parser puts the insertion point at the centre of the
                            // opening. Here it moves to the first end of the length curve, so
                            // every distance that depends on it is recalculated afterwards.
                            mortiseCut.InsertionPoint = mortiseCut.LengthCurve.GetEndPoint(0);
                            mortiseCut.DistanceFromStart = CutParsingHelperUtils.DistanceFromStart(mortiseCut.InsertionPoint, beamM.BP.StartPlaneForDistance);                          
                            mortiseCut.DistanceFromReferenceSide = mortiseCut.InsertionPoint.DistanceTo(ProjectionUtils.PointProjectionOnPlane(mortiseCut.RightSidePlane, mortiseCut.InsertionPoint));
                            // This is the angle between the length curve and the beam's location
                            // direction, measured about the cut plane normal and then passed
                            // through RecalculateAngle.
                            mortiseCut.Angle = mortiseCut.LengthCurve.GetVectorOfCurve().AngleOnPlaneTo(beamM.LoctionLineDirection(), mortiseCut.CutPositionPlane.Normal).RecalculateAngle();
                            
                            output.Add(mortiseCut);
                        }
                    }
                    return output;
                }
            }
            catch
            {
            }

            return new List<ICut>();
        }

    }
}
