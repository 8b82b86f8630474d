/*
 * A cut parser that recognizes nothing: any beam and cut give a new empty list, which in a
 * ChainedParser passes the cut on to Next.
 */
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts.CutTypes;
using MeldaBex.GeometryAnalyzer.Models;
using System.Collections.Generic;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts
{
    public class VoidCutParser : ICutParser
    {
        public List<ICut> Calculate(IParsedBeam beam, CutInfo cutInfo)
        {
            return new List<ICut>();
        }
    }
}
