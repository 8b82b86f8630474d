using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using MeldaBex.GeometryAnalyzer.DataClasses;
using MeldaBex.GeometryAnalyzer.Enums;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts;
using MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts.CutTypes;
using MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts.CutsRecognizer;
using MeldaBex.GeometryAnalyzer.HostModel;
using MeldaBex.GeometryAnalyzer.Models;
using MeldaBex.GeometryAnalyzer.Utils;
using Xunit;

namespace MeldaBex.Tests.GeometryAnalyzer
{
  /// <summary>The notches of notches.xml (a 0.25 wide, 0.5 high beam from x = 0 to 10) and the pockets of NotchedBeams.</summary>
  public class CutsTests
  {
    private readonly Document doc = NotchedBeams.Open();
    /// <summary>
    /// The notches model supplies the notches; the rafters model supplies the mortise and the
    /// opening.
    /// </summary>
    private readonly Document rafters = RaftersModel.Open();

    private CutInfo Cut(string name)
    {
      switch (name)
      {
        case "seat": return NotchedBeams.Cut(doc, NotchedBeams.Seat);
        case "housing": return NotchedBeams.Cut(doc, NotchedBeams.Housing);
        case "V end": return NotchedBeams.Cut(doc, NotchedBeams.VEnd);
        case "V groove": return NotchedBeams.Cut(doc, NotchedBeams.VGroove);
        case "hip": return NotchedBeams.Cut(doc, NotchedBeams.HipValley);
        case "mortise": return NotchedBeams.Mortise(rafters);
        // Every other name, "opening" included, lands here.
        default: return NotchedBeams.Opening(rafters);
      }
    }

    private static readonly Dictionary<string, Func<IParsedBeam, CutInfo, bool>> Predicates = new Dictionary<string, Func<IParsedBeam, CutInfo, bool>>
    {
      { "lap", CutsRecognizeUtils.IsPosibleLapOrBirdCutTypeByFaces },
      { "housing", CutsRecognizeUtils.IsPosibleHousingCutTypeByFaces },
      { "mortise", CutsRecognizeUtils.IsPosibleMortise },
      { "V end", CutsRecognizeUtils.IsPossibleVEndCut },
      { "hip", CutsRecognizeUtils.IsPossibleOneSidedBirdMouthHipValleyCut },
      { "opening", CutsRecognizeUtils.IsPosibleRectangularOpening },
    };

    /// <summary>Which recognisers accept each cut, and the kinds CutInfo's classifiers give it.</summary>
    [Theory]
    [InlineData("seat", "lap", "SeatCut RectangularOpening")]
    [InlineData("hip", "hip lap", "BirdsMouth")]
    [InlineData("V end", "lap V end", "BirdsMouth")]
    [InlineData("housing", "housing", "Housing")]
    [InlineData("mortise", "mortise", "Mortise")]
    [InlineData("opening", "opening", "RectangularOpening")]
    public void RecognisersTellTheCutsApart(string name, string accepted, string types)
    {
      CutInfo cut = Cut(name);
      IParsedBeam beam = cut.HostSolidData;

      // OrderBy uses the culture-aware string comparer, so "lap" sorts before "V end". An ordinal
      // sort would put "V end" first and break the expected strings.
      string found = string.Join(" ", Predicates.Where(p => p.Value(beam, cut)).Select(p => p.Key).OrderBy(k => k));
      Assert.Equal(accepted, found);
      CutType lap = CutInfo.DefinePosibleLapOrBirdCutTypeByFaces(beam, cut);
      CutType housing = CutInfo.DefinePosibleHousingCutTypeByFaces(cut);
      CutType opening = CutInfo.DefinePosibleOpeningCutTypeByFaces(cut);
      // The three-face branch of the opening classifier also takes a seat notch going through.
      Assert.Equal(types, string.Join(" ", new[] { lap, housing, opening }.Where(t => t != CutType.Undifiend)));
    }

    [Fact]
    public void ChainRunsTheParserWhosePredicateHoldsAndEndsInVoid()
    {
      // The housing predicate is tried before the lap one, so a housing never reaches the seat
      // parser. VoidParser ends the chain.
      var chain = new ChainedParser
      {
        Predicate = CutsRecognizeUtils.IsPosibleHousingCutTypeByFaces,
        CutParser = new HousingCutParserBTL(),
        Next = new ChainedParser
        {
          Predicate = CutsRecognizeUtils.IsPosibleLapOrBirdCutTypeByFaces,
          CutParser = new SeatCutParserBTL(),
          Next = new VoidParser()
        }
      };
      CutInfo seat = Cut("seat"), housing = Cut("housing"), vEnd = Cut("V end");

      Assert.IsType<SeatCut>(Assert.Single(chain.Calculate(seat.HostSolidData, seat)));
      Assert.Equal(CutType.Housing, Assert.Single(chain.Calculate(housing.HostSolidData, housing)).Type);
      // The V end passes the lap predicate but the seat parser finds no seat in it.
      Assert.Empty(chain.Calculate(vEnd.HostSolidData, vEnd));
    }

    [Fact]
    public void EndFacesAreTheFacesOnTheEndPlaneElseTheEndCuts()
    {
      IParsedBeam seat = NotchedBeams.Parse(doc, NotchedBeams.Seat), vEnd = NotchedBeams.Parse(doc, NotchedBeams.VEnd);

      // The seat's right end plane holds exactly one face, with normal +X. The V end has none on
      // that plane, so its end-cut faces come back instead.
      Assert.True(Assert.Single(BoundingFacesUtils.ExtractStartEndBoundingFaces(seat.BP.Right, seat.BP, seat.Faces)).N.IsAlmostEqualTo(XYZ.BasisX));
      List<FaceInfo> vFaces = BoundingFacesUtils.ExtractStartEndBoundingFaces(vEnd.BP.Right, vEnd.BP, vEnd.Faces);
      // GUIDs are sorted first, so the order of the faces does not matter.
      Assert.Equal(vEnd.Cuts.Single().CutFaces.Select(f => f.GUID).OrderBy(g => g), vFaces.Select(f => f.GUID).OrderBy(g => g));
    }

    /// <summary>The seat notch: 0.5 long from x = 4, 0.2 deep, across the 0.25 width.</summary>
    [Theory]
    [InlineData("General", 0, 0, 4.25)]
    [InlineData("BTL", 4, Math.PI / 2, 4)]
    [InlineData("Wup", 4, Math.PI / 2, 4)]
    [InlineData("Hundegger", 4.25, Math.PI / 2, 4.25)]
    public void SeatCut(string parser, double fromStart, double angle, double insertionX)
    {
      // The seat spans x = 4 to 4.5. General gives angle 0, a distance of 0 and insertion at the
      // middle, 4 + 0.5 / 2 = 4.25. BTL and Wup measure 4 to its start, and Hundegger measures to
      // the middle, 4.25.
      var parsers = new Dictionary<string, ICutParser> { { "General", new GeneralSeatCutParser() }, { "BTL", new SeatCutParserBTL() }, { "Wup", new SeatCutParserWup() }, { "Hundegger", new SeatCutParserHundegger() } };
      CutInfo cut = Cut("seat");

      var seat = (SeatCut)Assert.Single(parsers[parser].Calculate(cut.HostSolidData, cut));

      Assert.Equal(CutPosition.Bottom, seat.CutPosition);
      Assert.Equal(0.25, seat.CutWidth, 9);
      Assert.Equal(0.5, seat.CutLenght, 9);
      Assert.Equal(0.2, seat.CutDepth, 9);
      Assert.Equal(angle, seat.Angle, 9);
      Assert.Equal(fromStart, seat.DistanceFromStart, 9);
      Assert.Equal(insertionX, seat.InsertionPoint.X, 9);
    }

    /// <summary>The housing: 0.5 long from x = 4, 0.1 into the front, 0.2 down from the top.</summary>
    [Theory]
    [InlineData("BTL", CutPosition.Front, 0.1, 0.2, 0, 4)]
    [InlineData("Hundegger", CutPosition.Top, 0.2, 0.1, Math.PI / 2, 4.25)]
    public void Housing(string parser, CutPosition side, double depth, double width, double angle, double fromStart)
    {
      // BTL takes the front as reference side: depth 0.1 and width 0.2, from x = 4. Hundegger
      // takes the top, so depth and width swap, the angle is π/2 and the distance is to the
      // middle, 4 + 0.25 = 4.25.
      ICutParser p = parser == "BTL" ? new HousingCutParserBTL() : (ICutParser)new HousingCutParserHundegger();
      CutInfo cut = Cut("housing");

      var housing = (MachineOperation)Assert.Single(p.Calculate(cut.HostSolidData, cut));

      Assert.Equal(CutType.Housing, housing.Type);
      Assert.Equal(side, housing.CutSidePosition);
      Assert.Equal(0.5, housing.CutLenght, 9);
      Assert.Equal(depth, housing.Depth, 9);
      Assert.Equal(width, housing.CutWidth, 9);
      Assert.Equal(angle, housing.Angle, 9);
      Assert.Equal(fromStart, housing.DistanceFromStart, 9);
    }

    /// <summary>The slot: 0.5 long, 0.1 wide, 0.2 deep, centred at x = 5 on the beam's middle.</summary>
    [Theory]
    [InlineData(false, 5, 0.125)]
    [InlineData(true, 4.75, 0.125)]
    public void Mortise(bool btl, double fromStart, double fromReferenceSide)
    {
      CutInfo cut = Cut("mortise");
      // General gives the slot's centre, 5. BTL gives its start, 5 - 0.5 / 2 = 4.75. Both give
      // half the 0.25 beam width from the reference side (0.125) and half the 0.1 slot width as
      // corner radius (0.05).
      ICutParser p = btl ? new MortiseCutParserBTL() : (ICutParser)new GeneralMortiseCutParser();

      var mortise = (MortiseCut)Assert.Single(p.Calculate(cut.HostSolidData, cut));

      Assert.Equal(CutType.Mortise, mortise.Type);
      Assert.Equal(0.5, mortise.CutLenght, 9);
      Assert.Equal(0.1, mortise.CutWidth, 9);
      Assert.Equal(0.2, mortise.CutDepth, 9);
      Assert.Equal(0.05, mortise.CornerRadius, 9);
      Assert.Equal(fromStart, mortise.DistanceFromStart, 9);
      Assert.Equal(fromReferenceSide, mortise.DistanceFromReferenceSide, 9);
      Assert.Equal(0, mortise.Angle, 9);
    }

    /// <summary>The V groove across the top: faces at 45 degrees meeting 0.25 down at x = 8.25.</summary>
    [Theory]
    [InlineData(false, CutPosition.Back, Math.PI / 2, 7 * Math.PI / 4, 3 * Math.PI / 4)]
    [InlineData(true, CutPosition.Top, 3 * Math.PI / 2, Math.PI / 4, 5 * Math.PI / 4)]
    public void VCut(bool hundegger, CutPosition referenceSide, double angle, double bevel1, double bevel2)
    {
      CutInfo cut = Cut("V groove");
      // In each format the two bevels are π apart, one per 45-degree face (7π/4 - 3π/4 = π).
      // Between the formats each bevel turns a quarter turn with the reference side: 7π/4 + π/2 =
      // π/4 and 3π/4 + π/2 = 5π/4, modulo 2π.
      ICutParser p = hundegger ? new VCutParserFrontBackHundegger() : (ICutParser)new VCutParserFrontBackBTLX();

      var v = (VCutOperation)Assert.Single(p.Calculate(cut.HostSolidData, cut));

      Assert.Equal(CutType.VCut, v.Type);
      Assert.Equal(VectorDirection.Right, v.Orientation);
      Assert.Equal(referenceSide, v.ReferenceSide);
      Assert.Equal(8.25, v.DistanceFromStart, 9);
      Assert.Equal(0.25, v.CutCenterDistanceFromRightSide, 9);
      Assert.Equal(angle, v.Angle1, 9);
      Assert.Equal(v.Angle1, v.Angle2, 9);
      Assert.Equal(bevel1, v.Bevel1, 9);
      Assert.Equal(bevel2, v.Bevel2, 9);
    }

    [Fact]
    public void HipOrValleyBirdsmouthOnOneSide()
    {
      CutInfo cut = Cut("hip");

      var bird = (BirdMouthHipValley)Assert.Single(new HipValleyOneSideBirdMouthCutHundegger().Calculate(cut.HostSolidData, cut));

      Assert.Equal(CutPosition.Bottom, bird.CutPosition);
      Assert.Equal(VectorDirection.Diagonal, bird.Orientation);
      Assert.Equal(Math.PI / 6, bird.Bevel, 9);
      // AngleRight is held to 6 places, the other values to 9.
      Assert.Equal(Math.PI / 4, bird.AngleRight, 6);
      Assert.Equal(0.325, bird.RidgeHeight, 9);
      Assert.Equal(bird.PurlinRight, bird.PurlinLeft);
      // A seat notch is no one-sided birdsmouth.
      CutInfo seat = Cut("seat");
      // A seat must give no result at all, not a forced birdsmouth.
      Assert.Empty(new HipValleyOneSideBirdMouthCutHundegger().Calculate(seat.HostSolidData, seat));
    }

    /// <summary>A wall face 10 long and 3 high at y = 0 with a hole x = 4 to 5, z = 1 to 2, and the opening element that made it.</summary>
    [Fact]
    public void HostFaceTakesTheOpeningThatMadeItsHole()
    {
      // The hole loop runs the opposite way to the outer loop in the wall plane.
      var face = new PlanarFace(
        new List<XYZ> { new XYZ(0, 0, 0), new XYZ(10, 0, 0), new XYZ(10, 0, 3), new XYZ(0, 0, 3) },
        new List<XYZ> { new XYZ(4, 0, 1), new XYZ(4, 0, 2), new XYZ(5, 0, 2), new XYZ(5, 0, 1) });
      var host = new HostFaceM(new HostM { HostElement = doc.GetElement(new ElementId(NotchedBeams.Wall)) }, LayerType.Exterior, new FaceInfo(face));
      HostOpening opening = HostOpening.CreateOpening(doc.GetElement(new ElementId(NotchedBeams.WallOpening)));
      Line alongWall = Line.CreateBound(new XYZ(0, -1, 0), new XYZ(10, -1, 0));

      // The vectors and profile are set up before the openings are analysed; the contour is the
      // outer rectangle's four edges.
      host.InitFaceVectorsAndProfile();
      host.AnalyzeOpenings(new List<HostOpening> { opening });

      Assert.True(host.FaceVectors.BottomToTop.IsAlmostEqualTo(XYZ.BasisZ));
      Assert.Equal(4, host.HostFaceProfileAnalyzer.ContourLoop.Count);
      HostOpening found = Assert.Single(host.Openings);
      Assert.Same(opening.Opening, found.Opening);
      // The 1-wide hole, x = 4 to 5, is measured along a line parallel to the wall.
      Assert.Equal(1, found.GetWidthByPrifileInRegardToLine(alongWall), 9);
      Assert.Equal(1, opening.GetWidthByOutlineInRegardToLine(alongWall), 9);
      Assert.True(opening.Orientation.IsAlmostEqualTo(XYZ.BasisY) || opening.Orientation.IsAlmostEqualTo(-XYZ.BasisY));
      // Without the element the hole is a system opening of the face.
      host.Openings.Clear();
      host.AnalyzeOpenings(null);
      Assert.Equal(OpeningCategory.System, Assert.Single(host.Openings).Category);
      // A wall is no opening, so no HostOpening is made.
      Assert.Null(HostOpening.CreateOpening(doc.GetElement(new ElementId(NotchedBeams.Wall))));
    }

    /// <summary>A rectangular opening and a window in the wall along x, turned half a turn about z as by a link.</summary>
    [Fact]
    public void WallOpeningsFaceAcrossTheWallAndKeepTheirBoxWhenTurned()
    {
      HostOpening rect = HostOpening.CreateOpening(doc.GetElement(new ElementId(NotchedBeams.RectOpening)));
      HostOpening window = HostOpening.CreateOpening(doc.GetElement(new ElementId(NotchedBeams.Window)));

      Assert.True(rect.Orientation.IsAlmostEqualTo(XYZ.BasisY) || rect.Orientation.IsAlmostEqualTo(-XYZ.BasisY));
      Assert.True(window.Orientation.IsAlmostEqualTo(-XYZ.BasisY));
      Assert.Equal(OpeningCategory.Window, window.Category);
      // A half turn about z maps (x, y) to (-x, -y). The outline x 8..9, y -0.1..0.1 becomes
      // -9..-8 and -0.1..0.1, and the facing -Y becomes +Y.
      window.ApplyTransform(Transform.CreateRotationAtPoint(XYZ.BasisZ, Math.PI, XYZ.Zero));
      Assert.True(window.OpeningOutline.MinimumPoint.IsAlmostEqualTo(new XYZ(-9, -0.1, 1)));
      Assert.True(window.OpeningOutline.MaximumPoint.IsAlmostEqualTo(new XYZ(-8, 0.1, 2)));
      Assert.True(window.Orientation.IsAlmostEqualTo(XYZ.BasisY));
    }
  }
}
