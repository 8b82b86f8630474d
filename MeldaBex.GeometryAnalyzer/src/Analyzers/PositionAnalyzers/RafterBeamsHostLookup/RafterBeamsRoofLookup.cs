/*
 * Finds, for each rafter beam in a Revit document, the single roof it rests on and writes that
 * roof's mark into the beam. SearchAndWriteHostId pulls beams and roofs from their providers and
 * narrows each list with its multi-filter. It then parses the remaining beams, clears every parsed
 * beam's host mark and regenerates the document. Finally it asks a per-beam filter, built by
 * RoofBelongsToBeamFilterFactory, which roofs match. All collaborators are public properties that
 * must be set before the call, and RafterBeamsRoofLookupFactory is what sets them.
 */
using MeldaBex.CommonControls.Filtering.Interfaces;
using MeldaBex.CommonControls.ValueProviders;
using MeldaBex.CommonControls.ValueProviders.Interfaces;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using MeldaBex.Repository.Data.Factory.Interfaces;
using MeldaBex.Utilities;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;

namespace MeldaBex.GeometryAnalyzer.Analyzers.PositionAnalyzers.RafterBeamsHostLookup
{
    public class RafterBeamsRoofLookup : IRafterBeamsRoofLookup
    {
        public IValueProvider<Document, List<Element>> BeamsProvider { get; set; }
        public IMultiCompositionFilter<Element> MultiRafterBeamsFilter { get; set; }
        public IBeamParser BeamsParser { get; set; }
        public IValueProvider<Document, List<Element>> RoofProvider { get; set; }
        public IMultiCompositionFilter<Element> MultiRoofsFilter { get; set; }
        public IValueGeterAndSetter<Element, Object> BeamRoofHostMarkParameterProvider { get; set; }
        public IValueGeterAndSetter<Element, Object> HostMarkParameterProvider { get; set; }
        public IFactory<ICompositionFilter<Element>, IParsedBeam> RoofBelongsToBeamFilterFactory { get; set; }
        public Document Doc { get; set; }

        public RafterBeamsRoofLookup(Document doc)
        {
            Doc = doc;
        }
        /// <summary>
        /// Any stage that leaves an empty list ends the search with false. Any exception also gives
        /// false, because the catch overwrites the result, but marks already written before the
        /// exception stay in place.
        /// </summary>
        public bool SearchAndWriteHostId()
        {
            var result = false;
            try
            {
                var beams = BeamsProvider.Provide(Doc);
                if (!beams.IsNullOrEmptyIList())
                {
                    // RemoveAll edits the provider's list in place, keeping only elements the
                    // rafter filter accepts.
                    beams.RemoveAll(x => !MultiRafterBeamsFilter.Belongs(x));
                    if (!beams.IsNullOrEmptyIList())
                    {
                        var roofs = RoofProvider.Provide(Doc);
                        if (!roofs.IsNullOrEmptyIList())
                        {
                            roofs.RemoveAll(x => !MultiRoofsFilter.Belongs(x));
                            if (!roofs.IsNullOrEmptyIList())
                            {
                                // Beams for which the parser returns null are dropped, so
                                // parsedBeams can be shorter than beams.
                                var parsedBeams = ParseElements(beams);
                                if (!beams.IsNullOrEmptyIList())
                                {
                                    // Every parsed beam's mark is cleared first, so a beam with no
                                    // single matching roof ends with an empty value instead of a
                                    // mark from an earlier run. Regenerate then updates the
                                    // document before the geometry-based roof tests run.
                                    parsedBeams.ForEach(b => BeamRoofHostMarkParameterProvider.SetValue(b.Beam, ""));
                                    Doc.Regenerate();
                                    foreach (var pb in parsedBeams)
                                    {
                                        var filter = RoofBelongsToBeamFilterFactory.Construct(pb);
                                        var matchingRoofs = roofs.FindAll(r => filter.Belongs(r));
                                        // A beam is marked only when exactly one roof passes. With
                                        // zero or with two or more matches it keeps the empty
                                        // value set above, so a rafter touching two roofs gets no
                                        // mark.
                                        if (matchingRoofs.Count > 0)
                                            if (matchingRoofs.Count == 1)
                                                if (BeamRoofHostMarkParameterProvider.SetValue(pb.Beam, HostMarkParameterProvider.Provide(matchingRoofs[0])))
                                                    result = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch { result = false; }
            // True if at least one beam received a mark and nothing failed.
            return result;
        }

        /// <summary>
        /// Casts each element to FamilyInstance and parses it with the identity transform, so
        /// positions stay in document coordinates. Only non-null parse results are kept.
        /// </summary>
        private List<IParsedBeam> ParseElements(List<Element> beams)
        {
            var parsedBeams = new List<IParsedBeam>();
            foreach (var b in beams)
            {
                var pb = BeamsParser.Parse(b as FamilyInstance, Transform.Identity);
                if (pb != null)
                    parsedBeams.Add(pb);
            }
            return parsedBeams;
        }
    }
}
