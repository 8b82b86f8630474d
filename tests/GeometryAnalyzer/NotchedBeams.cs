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
    public const int Seat = 501, Housing = 502, VEnd = 503, VGroove = 504, HipValley = 505, Wall = 601, WallOpening = 602, RectOpening = 603, Window = 604;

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
    /// beam's face on the first side and its faces are joined to the beam's faces on the sides.
    /// </summary>
    public static CutInfo Pocket(Document rafters, CutPosition[] sides, params Face[] faces)
    {
      var parser = new BeamSolidParser(RaftersModel.Beam(rafters, 201));
      parser.ParseGeometry();
      List<FaceInfo> sideFaces = sides.Select(s => parser.oBoundingFaces.GetFacesByPosition(s).Single()).ToList();
      List<FaceInfo> cutFaces = faces.Select(f => new FaceInfo(f)).ToList();
      foreach (FaceInfo f in cutFaces)
        f.JoinedFaces = cutFaces.Where(o => o != f).Concat(sideFaces).Select(o => new JoinedFacesInfo { JoinedFace = o }).ToList();
      var cut = new CutInfo { MainFace = sideFaces[0], CutFaces = cutFaces, Position = sides[0] };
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

    /// <summary>A slot along the beam in the top of rafter 201: ends of radius 0.05 at x = 4.8 and 5.2, 0.2 deep.</summary>
    public static CutInfo Mortise(Document rafters)
    {
      return Pocket(rafters, new[] { CutPosition.Top },
        new CylindricalFace(new XYZ(4.8, 2, 10.05), XYZ.BasisZ, XYZ.BasisX, 0.05, Math.PI / 2, 3 * Math.PI / 2, 0, 0.2),
        new CylindricalFace(new XYZ(5.2, 2, 10.05), XYZ.BasisZ, XYZ.BasisX, 0.05, -Math.PI / 2, Math.PI / 2, 0, 0.2),
        Quad(4.8, 2.05, 10.05, 4.8, 2.05, 10.25, 5.2, 2.05, 10.25, 5.2, 2.05, 10.05),
        Quad(4.8, 1.95, 10.05, 5.2, 1.95, 10.05, 5.2, 1.95, 10.25, 4.8, 1.95, 10.25),
        Quad(4.8, 1.95, 10.05, 4.8, 2.05, 10.05, 5.2, 2.05, 10.05, 5.2, 1.95, 10.05));
    }

    /// <summary>A 0.2 x 0.1 hole from the top to the bottom of rafter 201 at x = 4.9 to 5.1.</summary>
    public static CutInfo Opening(Document rafters)
    {
      return Pocket(rafters, new[] { CutPosition.Top, CutPosition.Bottom },
        Quad(4.9, 1.95, 9.75, 4.9, 2.05, 9.75, 4.9, 2.05, 10.25, 4.9, 1.95, 10.25),
        Quad(5.1, 1.95, 9.75, 5.1, 1.95, 10.25, 5.1, 2.05, 10.25, 5.1, 2.05, 9.75),
        Quad(4.9, 1.95, 9.75, 4.9, 1.95, 10.25, 5.1, 1.95, 10.25, 5.1, 1.95, 9.75),
        Quad(4.9, 2.05, 9.75, 5.1, 2.05, 9.75, 5.1, 2.05, 10.25, 4.9, 2.05, 10.25));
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
