/*
 * Exposes SeatCutParserHundeggerNew1 through ICutParser, passing the beam and cut straight through
 * to it.
 */
using System.Collections.Generic;
using MeldaBex.GeometryAnalyzer.Enums;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts.CutTypes;
using MeldaBex.GeometryAnalyzer.Models;
using MeldaBex.Geometry;

using Autodesk.Revit.DB;

using MeldaBex.ElementExtentions;
using MeldaBex.ElementUtils;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts
{
    public class SeatCutParserHundegger : ICutParser
    {
        public List<ICut> Calculate(IParsedBeam beamM, CutInfo cut)
        {
            try
            {
                var parser = new SeatCutParserHundeggerNew1();
                return parser.Calculate(beamM, cut);
            }
            catch { }

            // Any exception from that parser gives an empty list instead of propagating.
            return new();
        }
    }
}
