/*
 * Accepts a roof only when it intersects both of two small spheres placed at the ends of the
 * beam's location curve. The spheres and filters are rebuilt on every call, and any exception
 * gives false.
 */
using MeldaBex.Geometry;
using MeldaBex.CommonControls.Filtering.Interfaces;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using Autodesk.Revit.DB;

namespace MeldaBex.GeometryAnalyzer.Analyzers.PositionAnalyzers.RafterBeamsHostLookup
{
    public class RoofBelongsToBeamByStardEndSolidsIntersection : IFilter<Element>
    {
        public string Name { get; set; }
        public string Guid { get; set; }
        public IParsedBeam PB { get; set; }
        /// <summary>
        /// Radius is 10 mm in Revit's internal feet, about 0.0328 ft.
        /// </summary>
        public double Radius = 10.00 / 304.8;
        public RoofBelongsToBeamByStardEndSolidsIntersection(IParsedBeam pb) { PB = pb; }
        public bool Belongs(Element roof)
        {
            try
            {
                var curve = PB.LC_by_Solids;
                // For curves longer than 2.5 radii (about 25 mm), LenthenCurve is called with
                // -Radius at both ends before the spheres are placed; shorter curves keep their
                // end points. For example, a 4 m rafter is adjusted and a 20 mm stub is not.
                if (curve.ApproximateLength > Radius*2.5)
                    curve = curve.LenthenCurve(-Radius,-Radius);
                var startSphere = SolidUtilities.CreateSphereAt(curve.GetEndPoint(0), Radius);
                var startFilter = new ElementIntersectsSolidFilter(startSphere);
                var endSphere = SolidUtilities.CreateSphereAt(curve.GetEndPoint(1), Radius);
                var endFilter = new ElementIntersectsSolidFilter(endSphere);
                var filter = new LogicalAndFilter(startFilter, endFilter);
                // PassesFilter tests the roof directly rather than through a collector, so no
                // category check applies here.
                if (filter.PassesFilter(roof))
                    return true;
            }
            catch { }
            return false;
        }
    }
}
