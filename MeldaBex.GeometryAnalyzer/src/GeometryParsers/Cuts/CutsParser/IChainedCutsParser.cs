/*
 * Declares a parser that holds a chain of cut parsers in ParserRules. It returns the ICut list for
 * a whole parsed beam.
 */
using System.Collections.Generic;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts.CutTypes;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts.CutsParser
{
   public interface IChainedCutsParser
    {
        IChainedCutParser ParserRules { get; set; }

        List<ICut> AnalyzeBeamForCuts(IParsedBeam beamM);

    }
}
