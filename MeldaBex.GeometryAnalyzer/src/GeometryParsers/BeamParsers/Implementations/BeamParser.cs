/*
 * Turns a Revit beam instance and a transform into a ParsedBeam by running injected services in a
 * fixed order: position vectors, visible solids and their faces, bounding planes, boundary faces,
 * then candidate cuts. Each stage feeds on the results before it. Parse returns null as soon as
 * the position vectors are null, the collected face list is null or empty, or no bounding planes
 * are found. The service properties are dereferenced without checks, so they must be assigned
 * before Parse is called.
 */
using MeldaBex.Geometry;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using MeldaBex.GeometryAnalyzer.Models;
using MeldaBex.Utilities;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Implementations
{
    public class BeamParser : IBeamParser
    {
        public IPositionVectorsCalculator PositionVectorsCalculator { get; set; }
        public ISolidExtractor SolidsExtractor { get; set; }
        public IFaceCollector<FaceInfo, System.Collections.Generic.List<Solid>> BeamFacesCollector { get; set; }
        public IBoundingPlanesParser BoundaryPlanesParser { get; set; }
        public IBoundingFacesParser BoundaryFacesParser { get; set; }
        public ICutsPrecollector InitialCutsCollector { get; set; }
        public IMarkingInfoCollector MarkingCollector { get; set; }
        
        public IParsedBeam Parse(FamilyInstance beam, Transform t)
        {
            var PV = PositionVectorsCalculator.Calculate(beam, t);
            if(PV != null)
            {
                var beamSolids = SolidsExtractor.Get(beam, t, SolidUtilities.GetVisibleSolids);
                var faces = BeamFacesCollector.CollectFaces(beamSolids);
                if(!CollectionUtils.IsNullOrEmptyIList(faces))
                {
                    // Bounding planes are built from the faces of the visible solids, with the
                    // transform passed again so the planes share the faces' coordinate frame.
                    var BP = BoundaryPlanesParser.Parse(PV, faces, t);
                    if(BP != null)
                    {
                        // A second solid set comes from a different extraction function, so its
                        // faces can be compared with the visible ones.
                        var originalSolids = SolidsExtractor.Get(beam, t, SolidUtilities.GetOriginalGeometryForFamilyInstance);
                        var allFacesOriginal = BeamFacesCollector.CollectFaces(originalSolids);
                        // Keeps a visible face only if it matches some face of the second set by
                        // point comparison, or lies on a side plane of BP. Only this filtered list
                        // goes to BoundaryFacesParser, while the full face list still feeds cut
                        // collection and the result.
                        var distinctFaces = faces.FindAll(x => allFacesOriginal.Any(f => FaceUtils.IsOnFaceByPointDoubleCompare(f.F, x.F)) || BP.FaceIsOnSidePlane(x));
                        var BF = BoundaryFacesParser.Parse(PV, BP, distinctFaces);
                        var possibleCuts = InitialCutsCollector.CollectPossibleCuts(PV, BP, BF, faces);
                        return new ParsedBeam
                        {
                            Beam = beam,
                            T = t,
                            PV = PV,
                            BP = BP,
                            BF = BF,
                            Faces = faces,
                            Cuts = possibleCuts
                        };
                    }
                }
            }
            return null;
        }


    }
}
