/*
 * Builds cut operations for a profile opening, but Calculate reads neither argument and always
 * returns a new, empty list.
 */
using System.Collections.Generic;
using MeldaBex.CommonControls.coreProcedures.JSONLogTracker;
using MeldaBex.CommonControls.coreProcedures.UnitManager;
using MeldaBex.ElementUtils;
using MeldaBex.Geometry;
using MeldaBex.GeometryAnalyzer.Enums;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts.CutTypes;
using MeldaBex.GeometryAnalyzer.Helpers;
using MeldaBex.GeometryAnalyzer.Models;
using MeldaBex.GeometryAnalyzer.ValueObjects;
using MeldaBex.JSONLogTracker;
using MeldaBex.Utilities;
using MeldaBex.Structures.ValueObjects;
using MeldaBex.Structures.Enums;
using MeldaBex.Repository;
using MeldaBex.CommonControls.coreProcedures.GeometryAnalyser;
using MeldaBex.Revit.UnitUtilities;
using Autodesk.Revit.DB;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts.ProfileCutParser
{
    public class ProfileOpeningCutParserHundeger : ICutParser
    {
        /// <summary>
        /// Nothing here can throw. The list is created fresh on each call, so a caller can add to
        /// it without affecting later calls.
        /// </summary>
        public List<ICut> Calculate(IParsedBeam beam, CutInfo cut)
        {
            return new List<ICut>();
        }
    }
}
