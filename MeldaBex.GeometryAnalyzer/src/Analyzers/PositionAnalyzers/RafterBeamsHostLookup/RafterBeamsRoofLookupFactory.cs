/*
 * Builds a fully wired RafterBeamsRoofLookup and the roof filter it uses. Beams come from the
 * structural framing provider and are kept only if they pass the rafter filter for the given
 * material and have a non-null "FM HostMemberSortMark" parameter. Roofs are kept only if their
 * mark is non-empty. For each matched beam, the roof's built-in Mark is written as a string into
 * the beam's "FM HostMemberSortMark" parameter.
 */
using MeldaBex.CommonControls.Filtering.Implementations;
using MeldaBex.CommonControls.Filtering.Implementations.Filters.ParameterFilters;
using MeldaBex.CommonControls.Filtering.Interfaces;
using MeldaBex.CommonControls.ValueProviders;
using MeldaBex.CommonControls.ValueProviders.Implementations.ElementValues;
using MeldaBex.GeometryAnalyzer.Analyzers.PositionAnalyzers.BeamPositionAnalyzer.AllRaftersByNama;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Implementations;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace MeldaBex.GeometryAnalyzer.Analyzers.PositionAnalyzers.RafterBeamsHostLookup
{
    public class RafterBeamsRoofLookupFactory
    {
        public static IRafterBeamsRoofLookup Construct(Document doc, StructuralMaterialType beamsMaterialType)
        {
            var model = new RafterBeamsRoofLookup(doc);
            model.BeamsProvider = new StructuralFramingBeamsProvider();
            model.MultiRafterBeamsFilter = RaftersPositionAnalyzerFactory.ConstructRaftersFilter(beamsMaterialType);
            // Relies on ConstructRaftersFilter returning at least one inner composition. Requiring
            // the parameter means beams with nowhere to write the roof mark are dropped before any
            // geometry work.
            model.MultiRafterBeamsFilter.Filters[0].Filters.Add(new NotNullParameterFilter(new ParameterByParameterNameProvider("FM HostMemberSortMark")));
            model.BeamsParser = new BeamParserOnlyPositionVectors() { PositionVectorsCalculator = new BeamPositionVectorsCalculator() };
            model.RoofProvider = new RoofProvider();
            model.MultiRoofsFilter = ConstructNonEmptyMarkRoofFilter();
            model.RoofBelongsToBeamFilterFactory = new RoofBelongsToBeamFilterFactory();
            // The roof's built-in Mark is read through a string value provider, and the beam's
            // named parameter is written through another.
            model.HostMarkParameterProvider = new StringByParamValueProvider(new ParameterByBuiltInProvider(BuiltInParameter.ALL_MODEL_MARK));
            model.BeamRoofHostMarkParameterProvider = new StringByParamValueProvider(new ParameterByParameterNameProvider("FM HostMemberSortMark"));
            return model;
        }
        /// <summary>
        /// Wraps the non-empty-mark filter in one AND composition inside a multi-composition
        /// filter, which is the shape MultiRoofsFilter expects.
        /// </summary>
        public static IMultiCompositionFilter<Element> ConstructNonEmptyMarkRoofFilter()
        {
            IFilter<Element> nonEmptyMarkFilter = new NotEmptyMarkFilterProvider().Construct();
            ICompositionFilter<Element> roofsFilter = new CompositeElementAndFilter() { Name = "Project Roofs", Guid = "1EFEACCB-8105-4349-9871-9AE5E3FC6EF2" };
            roofsFilter.Filters.Add(nonEmptyMarkFilter);
            var multiRoofsFilter = new MultiCompositeElementFilter() { Name = "Project Roofs", Guid = "9A397B78-24EA-4D8E-9AA8-196AA9F4FD1A" };
            multiRoofsFilter.Filters.Add(roofsFilter);
            return multiRoofsFilter;
        }
    }
}
