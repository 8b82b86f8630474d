/*
 * Runs the first stages of full beam parsing: position vectors, faces of the visible solids, then
 * bounding planes taken from those faces. It stops there and returns a ParsedBeam with Beam, T,
 * PV, BP and Faces set, leaving BF and Cuts at their defaults. It returns null if the position
 * vectors are null, the face list is null or empty, or no bounding planes are found. The assigned
 * services other than those three are never called here.
 */
using MeldaBex.Geometry;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using MeldaBex.GeometryAnalyzer.Models;
using MeldaBex.Utilities;
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Implementations
{
    public class BeamParserOnlyBoundingPlanes : IBeamParser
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
            if (PV != null)
            {
                var beamSolids = SolidsExtractor.Get(beam, t, SolidUtilities.GetVisibleSolids);
                var faces = BeamFacesCollector.CollectFaces(beamSolids);
                if (!CollectionUtils.IsNullOrEmptyIList(faces))
                {
                    // Unlike the position-vectors-only parser, the planes here come from real face
                    // geometry, so solids have to be read first.
                    var BP = BoundaryPlanesParser.Parse(PV, faces, t);
                    if (BP != null)
                    {
                        return new ParsedBeam
                        {
                            Beam = beam,
                            T = t,
                            PV = PV,
                            BP = BP,
                            Faces = faces
                        };
                    }
                }
            }
            return null;
        }
    }
}
