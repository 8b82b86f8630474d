/*
 * Builds all six bounding planes of a beam from its position vectors and the two end points of
 * LC_by_Solids. It needs only PositionVectorsCalculator and returns null only when that yields no
 * vectors.
 */
using MeldaBex.Geometry;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using MeldaBex.GeometryAnalyzer.Models;
using MeldaBex.GeometryAnalyzer.ValueObjects;
using Autodesk.Revit.DB;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Implementations
{
    /// <summary>
    /// Lightest parser: needs only position vectors and builds bounding planes from the location
    /// line, without reading solids or faces, so BF and Faces stay unset and Cuts empty.
    /// </summary>
    public class BeamParserOnlyPositionVectors : IBeamParser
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
                IParsedBeam parsedBeam = new ParsedBeam
                {
                    Beam = beam,
                    T = t,
                    PV = PV,
                };
                // LC_by_Solids is read before BP is assigned, so at this point the parsed beam
                // holds only Beam, T and PV.
                var left = parsedBeam.LC_by_Solids.GetEndPoint(0);
                var right = parsedBeam.LC_by_Solids.GetEndPoint(1);
                // Left end plane takes the negated heading and right end plane the heading itself,
                // so the two end planes have opposite normals along the line.
                var bHeadingDirection = left.GetVector(right);
                // Mean point of the two ends is the single anchor for every side plane.
                var meanPoint = PointUtils.GetMeanPoint(new System.Collections.Generic.List<XYZ>() { left, right });
                // Front, Back, Bottom and Top all pass through the same mean point, so they fix
                // the beam's side directions but not its width or height. Only Left and Right sit
                // at the actual ends of the line.
                parsedBeam.BP = new BoundingPlanes
                {
                    Left = bHeadingDirection.Negate().NewPlane(left),
                    Right = bHeadingDirection.NewPlane(right),
                    Front = PV.Front.NewPlane(meanPoint),
                    Back = PV.Back.NewPlane(meanPoint),
                    Bottom = PV.Bottom.NewPlane(meanPoint),
                    Top = PV.Top.NewPlane(meanPoint)
                };
                return parsedBeam;
            }
            return null;
        }
    }
}
