using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using MeldaBex.GeometryAnalyzer.Enums;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Implementations;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using MeldaBex.GeometryAnalyzer.Models;
using MeldaBex.GeometryAnalyzer.ValueObjects;

namespace MeldaBex.Tests.GeometryAnalyzer
{
  /// <summary>
  /// The notched beams of tests/GeometryAnalyzer/notches.xml, parsed by the legacy solid parser and
  /// handed on as a parsed beam whose cuts know it, distances measured from its start.
  /// </summary>
  internal static class NotchedBeams
  {
    public const int Seat = 501, Housing = 502, VEnd = 503, VGroove = 504;

    public static Document Open()
    {
      string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GeometryAnalyzer", "notches.xml");
      return new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(path);
    }

    public static IParsedBeam Parse(Document doc, int id)
    {
      var parser = new BeamSolidParser((FamilyInstance)doc.GetElement(new ElementId(id)));
      parser.ParseGeometry();
      return AsParsedBeam(parser, parser.Cuts);
    }

    /// <summary>The single cut of a notched beam.</summary>
    public static CutInfo Cut(Document doc, int id) { return Parse(doc, id).Cuts.Single(); }

    /// <summary>
    /// A plain box beam of rafters.xml with a pocket whose faces are given in code (a solid of the
    /// model file has one outer loop per face, so it cannot carry a pocket): the cut sits on the
    /// beam's face on that side and its faces are joined to it.
    /// </summary>
    public static CutInfo Pocket(Document rafters, CutPosition side, params Face[] faces)
    {
      var parser = new BeamSolidParser(RaftersModel.Beam(rafters, 201));
      parser.ParseGeometry();
      FaceInfo main = parser.oBoundingFaces.GetFacesByPosition(side).Single();
      List<FaceInfo> cutFaces = faces.Select(f => new FaceInfo(f)).ToList();
      foreach (FaceInfo f in cutFaces)
        f.JoinedFaces = cutFaces.Where(o => o != f).Append(main).Select(o => new JoinedFacesInfo { JoinedFace = o }).ToList();
      var cut = new CutInfo { MainFace = main, CutFaces = cutFaces, Position = side };
      AsParsedBeam(parser, new List<CutInfo> { cut });
      return cut;
    }

    private static IParsedBeam AsParsedBeam(BeamSolidParser parser, List<CutInfo> cuts)
    {
      var pb = new ParsedBeam { Beam = parser.Beam, T = Transform.Identity, PV = parser.PV, BP = parser.oBoundingPlanesByF, BF = parser.oBoundingFaces, Faces = parser.FacesAll, Cuts = cuts };
      BoundingPlanes.SetStartPlaneAsLeft(pb.BP);
      cuts.ForEach(c => c.HostSolidData = pb);
      return pb;
    }

    /// <summary>A planar face through the corners, counterclockwise about its outward normal.</summary>
    public static PlanarFace Quad(params double[] xyz)
    {
      var pts = new List<XYZ>();
      for (int i = 0; i < xyz.Length; i += 3)
        pts.Add(new XYZ(xyz[i], xyz[i + 1], xyz[i + 2]));
      return new PlanarFace(pts);
    }
  }
}
