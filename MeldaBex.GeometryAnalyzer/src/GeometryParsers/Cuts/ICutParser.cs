/*
 * ICutParser turns one CutInfo on a parsed beam into a list of ICut objects. IChainedCutParser is
 * one link of a singly linked chain: it has a predicate over the same beam and cut info, its own
 * ICutParser and a Next link. This shape suits chain-of-responsibility dispatch.
 */
using System;
using System.Collections.Generic;
using MeldaBex.ElementUtils;
using MeldaBex.GeometryAnalyzer.Enums;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts.CutsHandlers.CutCalculators;
using MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts.CutTypes;
using MeldaBex.GeometryAnalyzer.Models;
using Autodesk.Revit.DB;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts
{
    public interface ICutParser
    {
        List<ICut> Calculate(IParsedBeam beam, CutInfo cutInfo);
    }

    public interface IChainedCutParser
    {
        Func<IParsedBeam,CutInfo,bool> Predicate { get; set; }
        /// <summary>
        /// Next is the following link. A null link can end the chain.
        /// </summary>
        IChainedCutParser Next { get; set; }

        ICutParser CutParser { get; set; }

        List<ICut> Calculate(IParsedBeam beam, CutInfo cutInfo);
    }

}
