/*
 * Reports whether a roof's solid geometry intersects the parsed beam's element, using Revit's
 * ElementIntersectsElementFilter on a collector limited to that one roof id and the roof category.
 * A filter stored in the beam's AdditionalCachedProperties under the
 * ElementIntersectsElementFilter key is reused; otherwise one is built from the beam. Exceptions
 * are swallowed and give false.
 */
using MeldaBex.CommonControls.Filtering.Interfaces;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace MeldaBex.GeometryAnalyzer.Analyzers.PositionAnalyzers.RafterBeamsHostLookup
{
    public class RoofBelongsToBeamByElementInstersection : IFilter<Element>
    {
        public string Name { get; set; }
        public string Guid { get; set; }
        public IParsedBeam PB { get; set; }
        public RoofBelongsToBeamByElementInstersection(IParsedBeam pb) { PB = pb; }

        public bool Belongs(Element roof)
        {
            try
            {
                var filter = PB.AdditionalCachedProperties.ContainsKey("ElementIntersectsElementFilter") ? PB.AdditionalCachedProperties["ElementIntersectsElementFilter"] as ElementIntersectsElementFilter : null;
                if (filter == null)
                    filter = new ElementIntersectsElementFilter(PB.Beam);
                var col = new FilteredElementCollector(PB.Beam.Document, new List<ElementId>() { roof.Id }).OfCategory(BuiltInCategory.OST_Roofs).WherePasses(filter);
                if (col.Any())
                    return true;
            }
            catch { }
            return false;
        }
    }
}
