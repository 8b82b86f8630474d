/*
 * Gets beams from the document, keeps those that pass the filter, parses them, and links each to
 * the other parsed beams it intersects. It then computes markings per beam and writes one text per
 * beam listing the marking distances grouped by side. All work runs inside CalculatePositions, in
 * that order. Any exception ends the run with false.
 */
using MeldaBex.CommonControls.Filtering.Implementations;
using MeldaBex.CommonControls.Filtering.Interfaces;
using MeldaBex.CommonControls.ValueProviders.Interfaces;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using MeldaBex.GeometryAnalyzer.Models;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using MeldaBex.Utilities;
using MeldaBex.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using MeldaBex.Revit.UnitUtilities;
using MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts;


namespace MeldaBex.GeometryAnalyzer.Analyzers.PositionAnalyzers.BeamPositionAnalyzer
{
    public class BeamsPositionAnalyzer : IBeamsPositionAnalyzer
    {
        public IValueProvider<Document, List<Element>> BeamsProvider { get; set; }
        public IMultiCompositionFilter<Element> MultiFilter { get; set; }
        public IConnectedParsedBeamsCollector ConnectedBeamsCollector { get; set; }
        public IBeamParser BeamsParser { get; set; }
        public IValueGeterAndSetter<Element, Object> PostionParameterProvider { get; set; }
        public Document Doc { get; set; }

        /// <summary>
        /// Only Doc is set here. Every other property must be assigned before CalculatePositions,
        /// or the first unset one throws and the call returns false.
        /// </summary>
        public BeamsPositionAnalyzer(Document doc)
        {
            Doc = doc;
        }
        /// <summary>
        /// Returns false when the provider yields nothing, when no beam passes the filter, or when
        /// a step throws. Otherwise it returns whatever WritePositions returns.
        /// </summary>
        public bool CalculatePositions()
        {
            try
            {
                var beams = BeamsProvider.Provide(Doc);
                if (!beams.IsNullOrEmptyIList())
                {
                    // RemoveAll changes the list from the provider in place rather than making a
                    // filtered copy.
                    beams.RemoveAll(x => !MultiFilter.Belongs(x));
                    if (!beams.IsNullOrEmptyIList())
                    {
                        var parsedBeams = ParseElements(beams);
                        if (!beams.IsNullOrEmptyIList())
                        {
                            // Connections are looked up only among the other beams that were
                            // parsed, so filtered-out beams are never counted as connected.
                            parsedBeams.ForEach(x => x.ConnectedBeams = ConnectedBeamsCollector.GetBeamsIntersectingBeam(x, parsedBeams));
                            // Markings are cached on each beam for WritePositions and may depend
                            // on the connections found in the previous step.
                            parsedBeams.ForEach(x => x.AdditionalCachedProperties["Markings"] = BeamsParser.MarkingCollector.CalculateBeamMarkings(x));
                            return WritePositions(parsedBeams);
                        }
                    }
                }
            }
            catch { }
            return false;
        }

        private List<IParsedBeam> ParseElements(List<Element> beams)
        {
            var parsedBeams = new List<IParsedBeam>();
            foreach (var b in beams)
            {
                // Elements that are not FamilyInstance reach the parser as null. Beams the parser
                // returns null for are dropped and take no part in connections or writing.
                var pb = BeamsParser.Parse(b as FamilyInstance, Transform.Identity);
                if (pb != null)
                    parsedBeams.Add(pb);
            }
            return parsedBeams;
        }

        /// <summary>
        /// Returns the result of the last write only, not whether every beam succeeded.
        /// </summary>
        private bool WritePositions(List<IParsedBeam> parsedBeams)
        {
            var result = false;
            foreach (var beam in parsedBeams)
            {
                // A beam with no cached "Markings" entry, or whose entry is not a non-empty
                // List<MarkingInfo>, is skipped and its parameter is left unchanged.
                if (beam.AdditionalCachedProperties?.ContainsKey("Markings") ?? false)
                {
                    var markings = beam.AdditionalCachedProperties["Markings"] as List<MarkingInfo>;
                    if (!markings.IsNullOrEmptyIList())
                    {
                        var sideDistances = new List<Tuple<int, double>>();
                        // Each marking becomes a pair: its reference side from its Position, and
                        // the distance from its point to the beam's Left plane as given by
                        // GetDistanceToPlaneWithRegardOfPlaneNormal.
                        foreach (var marking in markings)
                            sideDistances.Add(new Tuple<int, double>(CutParsingHelperUtils.GetRederenceSide(marking.Position), marking.Point.GetDistanceToPlaneWithRegardOfPlaneNormal(beam.BP.Left)));

                        // Groups are sorted by side and distances ascending, so the text is
                        // stable. For example, side 1 at 100 and 250 plus side 2 at 80 gives
                        // "1;100;250; 2;80" in the project's display units.
                        var sideGroups = sideDistances.GroupBy(x => x.Item1).OrderBy(x => x.Key);
                        var groupTexts = new List<string>();
                        foreach (var g in sideGroups)
                        {
                            var distances = g.ToList().Select(x => x.Item2).ToList().OrderBy(x => x).ToList();
                            // The side key leads each group as a plain integer, while the
                            // distances that follow are converted display strings.
                            var groupValues = new List<object>() { g.Key };
                            distances.ForEach(x => groupValues.Add(MyUnit.ConvertFromApiToVisibleStringValue(x, beam.Beam.Document, UnitType.UT_Length)));
                            // Inside a group the values are joined by ";" and the groups by "; ".
                            groupTexts.Add(string.Join(";", groupValues));
                        }
                        var final = string.Join("; ", groupTexts);
                        // The parameter is overwritten with the full text. If one beam fails to
                        // write, the loop still goes on to the later beams.
                        result = PostionParameterProvider.SetValue(beam.Beam, final);
                    }
                }
            }
            // Stays false when no beam had markings, because no write was attempted.
            return result;
        }
    }
}
