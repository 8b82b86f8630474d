/*
 * Forms one link of a chain of cut parsers. Predicate decides whether this link's CutParser
 * handles the beam and cut. When the link is skipped or returns no cuts, the same arguments go to
 * Next, and Next's result is returned instead.
 */
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts.CutTypes;
using MeldaBex.GeometryAnalyzer.Models;
using MeldaBex.Utilities;
using System;
using System.Collections.Generic;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts
{
    public class ChainedParser : IChainedCutParser
    {
        public Func<IParsedBeam, CutInfo, bool> Predicate { get; set; }

        public IChainedCutParser Next { get; set; }

        public ICutParser CutParser { get; set; }

        public List<ICut> Calculate(IParsedBeam beam, CutInfo cutInfo)
        {
            List<ICut> cuts = new List<ICut>();
            if (Predicate(beam, cutInfo))
            {
                cuts = CutParser.Calculate(beam, cutInfo);
            }
            if (cuts.IsNullOrEmptyIList())
            {
                cuts = Next.Calculate(beam, cutInfo);
            }
            return cuts;
        }
    }
}
