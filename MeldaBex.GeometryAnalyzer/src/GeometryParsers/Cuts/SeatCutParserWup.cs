/*
 * Turns a seat or birdmouth cut into cut operations by choosing a parser from the number of cut
 * faces. With two faces, the BTL seat parser handles the cut when any face is parallel to the cut
 * position, and the WUP birdmouth parser handles it otherwise. With three faces, the BTL seat
 * parser always handles it. If that yields nothing, the through-cut check may shift the cut
 * position once, and the same choice is repeated. Any exception yields an empty list.
 */
using System.Collections.Generic;
using MeldaBex.CommonControls.coreProcedures.JSONLogTracker;
using MeldaBex.ElementUtils;
using MeldaBex.Geometry;
using MeldaBex.GeometryAnalyzer.Enums;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts.CutTypes;
using MeldaBex.GeometryAnalyzer.Helpers;
using MeldaBex.GeometryAnalyzer.Models;
using MeldaBex.JSONLogTracker;
using MeldaBex.Utilities;
using MeldaBex.Structures.Enums;
using MeldaBex.Structures.ValueObjects;
using Autodesk.Revit.DB;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers;
using MeldaBex.Repository;
using MeldaBex.Revit.UnitUtilities;
using MeldaBex.CommonControls.coreProcedures.GeometryAnalyser;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts
{
    public class SeatCutParserWup : ICutParser
    {
        public List<ICut> Calculate(IParsedBeam beam, CutInfo cut)
        {
            try
            {
                var op = new List<ICut>();
                if (cut.CutFaces.Count == 2) //Seat switching with notching (V cut), or birdmouth
                {
                    if (CutInfo.IsAnyCutFaceParallelToCutPosition(beam, cut))
                    {
                        op = new SeatCutParserBTL().Calculate(beam, cut);
                    }
                    else
                    {
                        op = new BirdMouthCutWUP().Calculate(beam, cut);
                    }
                }
                else if (cut.CutFaces.Count == 3)
                {
                    op = new SeatCutParserBTL().Calculate(beam, cut);
                }

                if (CollectionUtils.IsNullOrEmptyIList(op))
                {
                    // initialPosition is kept so the position can be put back. The retry runs only
                    // when the check returns true and actually changes the position, so it runs at
                    // most once and cannot loop.
                    var initialPosition = cut.Position;
                    var newPos = cut.Position;
                    if (CutInfo.CheckIfCutGoesThrough(cut, ref newPos) && newPos != initialPosition)
                    {
                        // This changes the caller's cut. The new position stays when there are two
                        // or three faces, even if the retried parser also returns nothing. It is
                        // restored only for other face counts, where no parser runs.
                        cut.Position = newPos;
                        if (cut.CutFaces.Count == 2)
                        {
                            if (CutInfo.IsAnyCutFaceParallelToCutPosition(beam, cut))
                            {
                                op = new SeatCutParserBTL().Calculate(beam, cut);
                                return op;
                            }
                            else
                            {
                                op = new BirdMouthCutWUP().Calculate(beam, cut);
                                return op;
                            }
                        }
                        else if (cut.CutFaces.Count == 3)
                        {
                            op = new SeatCutParserBTL().Calculate(beam, cut);
                            return op;
                        }
                        else
                            cut.Position = initialPosition;
                    }
                }
                return op;
            }
            catch { }

            return new List<ICut>();
        }
    }
}
