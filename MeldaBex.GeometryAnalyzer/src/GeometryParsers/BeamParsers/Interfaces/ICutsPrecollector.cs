/*
 * Declares a step that gathers candidate CutInfo entries from position vectors, bounding planes,
 * bounding faces and all faces. A settable Cuts list is declared alongside it.
 */
using System.Collections.Generic;
using MeldaBex.GeometryAnalyzer.Models;
using MeldaBex.GeometryAnalyzer.ValueObjects;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces
{
    public interface ICutsPrecollector
    {
        List<CutInfo> Cuts { get; set; }

        List<CutInfo> CollectPossibleCuts(PositionVectors pv
            , BoundingPlanes bp
            , MeldaBex.GeometryAnalyzer.ValueObjects.BoundingFaces boundingFaces, List<FaceInfo> allFacesCur);
    }
}
