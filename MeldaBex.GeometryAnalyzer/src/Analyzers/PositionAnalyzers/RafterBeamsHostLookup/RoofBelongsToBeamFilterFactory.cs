/*
 * Builds the per-beam roof test used by RafterBeamsRoofLookup: an AND composition of the
 * bounding-box, element-intersection and end-sphere filters, all bound to the same parsed beam. A
 * new composite is made for each beam, while the bounding-box filter's cached Revit filter
 * persists on the parsed beam itself.
 */
using MeldaBex.CommonControls.Filtering.Implementations;
using MeldaBex.CommonControls.Filtering.Interfaces;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using MeldaBex.Repository.Data.Factory.Interfaces;
using Autodesk.Revit.DB;

namespace MeldaBex.GeometryAnalyzer.Analyzers.PositionAnalyzers.RafterBeamsHostLookup
{
    public class RoofBelongsToBeamFilterFactory : IFactory<ICompositionFilter<Element>, IParsedBeam>
    {
        public ICompositionFilter<Element> Construct(IParsedBeam parsedBeam)
        {
            var filter = new CompositeElementAndFilter();
            filter.Filters.Add(new RoofBelongsToBeamByBoundingBoxFilter(parsedBeam));
            filter.Filters.Add(new RoofBelongsToBeamByElementInstersection(parsedBeam));
            filter.Filters.Add(new RoofBelongsToBeamByStardEndSolidsIntersection(parsedBeam));
            return filter;
        }
    }
}
