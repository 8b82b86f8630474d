/*
 * Declares the step that builds BoundingFaces from position vectors, bounding planes and a face
 * list. The start and end face selection is exposed as a replaceable delegate.
 */
using System;
using System.Collections.Generic;
using MeldaBex.GeometryAnalyzer.Models;
using MeldaBex.GeometryAnalyzer.ValueObjects;
using Autodesk.Revit.DB;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces
{
  public  interface IBoundingFacesParser
    {
        Func<Plane, BoundingPlanes, List<FaceInfo>, List<FaceInfo>> ExtractStartEndBoundingFaces { get; set; }
       MeldaBex.GeometryAnalyzer.ValueObjects.BoundingFaces Parse(PositionVectors pv,
            BoundingPlanes bp,
            List<FaceInfo> referenceData);
    }
}
