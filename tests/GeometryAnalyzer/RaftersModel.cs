using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using MeldaBex.Geometry;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Implementations;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using MeldaBex.GeometryAnalyzer.Models;
using MeldaBex.GeometryAnalyzer.ValueObjects;

namespace MeldaBex.Tests.GeometryAnalyzer
{
  /// <summary>The shipped examples/rafters.xml, and the parser stages a caller hands in.</summary>
  internal static class RaftersModel
  {
    public static Document Open()
    {
      // Resolved from the test output folder, so rafters.xml must be copied to GeometryAnalyzer
      // under the build output.
      string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GeometryAnalyzer", "rafters.xml");
      return new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(path);
    }

    /// <summary>
    /// Throws InvalidCastException if the id is not a FamilyInstance; a missing id gives null.
    /// </summary>
    public static FamilyInstance Beam(Document doc, int id) { return (FamilyInstance)doc.GetElement(new ElementId(id)); }

    public static IBeamParser PositionVectorsParser()
    {
      // Only position vectors and line-based marking points are set.
      return new BeamParserOnlyPositionVectors
      {
        PositionVectorsCalculator = new BeamPositionVectorsCalculator(),
        MarkingCollector = new MarkingInfoPointCollectorLineBased()
      };
    }

    /// <summary>The solids as the function reads them.</summary>
    public class SolidExtractor : ISolidExtractor
    {
      /// <summary>
      /// Hands element and transform straight to the given function, with no filtering.
      /// </summary>
      public List<Solid> Get(Element e, Transform t, Func<Element, Transform, List<Solid>> solidExtractor) { return solidExtractor(e, t); }
    }

    public class FaceCollector : IFaceCollector<FaceInfo, List<Solid>>
    {
      /// <summary>
      /// Flattens every face of every solid; no solids give an empty list.
      /// </summary>
      public List<FaceInfo> CollectFaces(List<Solid> solids) { return solids.SelectMany(s => s.Faces.Cast<Face>()).Select(f => new FaceInfo(f)).ToList(); }
    }

    /// <summary>The box of the faces' vertices in the position vectors.</summary>
    public class BoundingPlanesParser : IBoundingPlanesParser
    {
      public BoundingPlanes Parse(PositionVectors pv, List<FaceInfo> faces, Transform t)
      {
        // The box spans every edge point of every face, measured in the frame's base vectors.
        return BoundingPlanes.Create(faces.SelectMany(f => f.EdgesAll).ToList().GetPoints(), pv.FrameVectorsBase);
      }
    }
  }
}
