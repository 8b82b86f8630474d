/*
 * Declares a beam parser built from pluggable steps: position vectors, solid extraction, face
 * collection, bounding planes and faces, cut precollection and markings. Parse turns one family
 * instance and a transform into an IParsedBeam. Callers may set only some of the steps.
 */
using System.Collections.Generic;
using MeldaBex.GeometryAnalyzer.Models;
using Autodesk.Revit.DB;
using MeldaBex.GeometryAnalyzer.ValueObjects;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces
{
    public interface IBeamParser
    {
        IPositionVectorsCalculator PositionVectorsCalculator { get; set; }

        ISolidExtractor SolidsExtractor { get; set; }

        IFaceCollector<FaceInfo, List<Solid>> BeamFacesCollector { get; set; }

        IBoundingPlanesParser BoundaryPlanesParser { get; set; }

        IBoundingFacesParser BoundaryFacesParser { get; set; }
        ICutsPrecollector InitialCutsCollector { get; set; }
        IMarkingInfoCollector MarkingCollector { get; set; }

        IParsedBeam Parse(FamilyInstance beam, Transform t);
    }
}
