/*
 * Decides whether a roof's bounding box contains every point of a parsed beam's location curve,
 * within a tolerance. The combined Revit filter is built once per parsed beam and cached in its
 * AdditionalCachedProperties under a fixed key, so later roofs tested against the same beam reuse
 * it.
 */
using MeldaBex.Geometry;
using MeldaBex.CommonControls.Filtering.Interfaces;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace MeldaBex.GeometryAnalyzer.Analyzers.PositionAnalyzers.RafterBeamsHostLookup
{
    public class RoofBelongsToBeamByBoundingBoxFilter : IFilter<Element>
    {
        public string Name { get; set; }
        public string Guid { get; set; }
        public IParsedBeam PB { get; set; }
        public RoofBelongsToBeamByBoundingBoxFilter(IParsedBeam pb) { PB = pb; }
        public bool Belongs(Element roof)
        {
            try
            {
                var filter = PB.AdditionalCachedProperties.ContainsKey("BoundingBoxContainsPointFilterLogicalAndFilter") ? PB.AdditionalCachedProperties["BoundingBoxContainsPointFilterLogicalAndFilter"] as LogicalAndFilter : null;
                if (filter == null)
                {
                    var filters = new List<ElementFilter>();
                    foreach (var p in PB.LC_by_Solids.GetCurvePointsAll())
                        filters.Add(new BoundingBoxContainsPointFilter(p, 100.00 / 304.8));
                    // LogicalAndFilter passes only if every point's box test passes.
                    filter = new LogicalAndFilter(filters);
                    PB.AdditionalCachedProperties["BoundingBoxContainsPointFilterLogicalAndFilter"] = filter;
                }
                // The collector holds only this roof's id and the roof category, so Any is true
                // only when this element is a roof that passes. Any exception gives false.
                var col = new FilteredElementCollector(PB.Beam.Document, new List<ElementId>() { roof.Id }).OfCategory(BuiltInCategory.OST_Roofs).WherePasses(filter);
                if (col.Any())
                    return true;
            }
            catch { }
            return false;
        }
    }
}
