/*
 * A chain link whose Calculate ignores Predicate, Next and CutParser and returns a new empty list,
 * so it can end a chain.
 */
using System;
using System.Collections.Generic;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts
{
    public class VoidParser : IChainedCutParser
    {
        public Func<BeamParsers.Interfaces.IParsedBeam, Models.CutInfo, bool> Predicate { get; set; }

        public IChainedCutParser Next { get; set; }

        public ICutParser CutParser { get; set; }

        public List<CutTypes.ICut> Calculate(BeamParsers.Interfaces.IParsedBeam beam, Models.CutInfo cutInfo)
        {
            return new List<CutTypes.ICut>();
        }

        /// <summary>
        /// Accepts every beam and cut, for use where a predicate that never rejects is needed.
        /// </summary>
        public static bool VoidPredicate(BeamParsers.Interfaces.IParsedBeam beam, Models.CutInfo cutInfo)
        {
            return true;
        }
    }
}
