/*
 * Declares a boundary parser that keeps its state in properties. Doc, T and PV are set first. Then
 * the void CalculateBoundingPlanes and CalculateBoundingFaces run over a face list, and BP and BF
 * are the settable properties for planes and faces.
 */
using MeldaBex.GeometryAnalyzer.Models;
using MeldaBex.GeometryAnalyzer.ValueObjects;
using Autodesk.Revit.DB;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.BoundaryParser
{
  public interface ISolidBoundaryParser
    {
        Document Doc { get; set; }

        Transform T { get; set; }

        PositionVectors PV { get; set; }

        BoundingPlanes BP { get; set; }

        BoundingFaces BF { get; set; }

        void CalculateBoundingPlanes(System.Collections.Generic.List<FaceInfo> facesAll,
            Autodesk.Revit.DB.Line locationLine = null);

      void CalculateBoundingFaces(System.Collections.Generic.List<FaceInfo> facesAll);

    }
}
