/*
 * Declares the step that derives BoundingPlanes from position vectors, a face list and a
 * transform.
 */
using System.Collections.Generic;
using MeldaBex.GeometryAnalyzer.Models;
using MeldaBex.GeometryAnalyzer.ValueObjects;
using Autodesk.Revit.DB;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces
{
   public interface IBoundingPlanesParser
    {
       BoundingPlanes Parse(PositionVectors pv, List<FaceInfo> referenceData, Transform t);
    }
}
