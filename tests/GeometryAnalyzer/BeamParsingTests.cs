using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Implementations;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using MeldaBex.GeometryAnalyzer.Models;
using Xunit;

namespace MeldaBex.Tests.GeometryAnalyzer
{
  public class BeamParsingTests
  {
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets a freshly opened model.
    /// </summary>
    private readonly Document doc = RaftersModel.Open();

    /// <summary>Rafter 201: a 0.25 x 0.5 box from x = 0 to 10 along y = 2, z = 10, facing +Y, hand +X.</summary>
    [Fact]
    public void OnlyPositionVectorsGivesSidesAndEndPlanesFromTheLocationLine()
    {
      IParsedBeam pb = RaftersModel.PositionVectorsParser().Parse(RaftersModel.Beam(doc, 201), Transform.Identity);

      // Back follows the facing (+Y), Right the hand (+X), Top is +Z.
      Assert.True(pb.PV.Back.IsAlmostEqualTo(XYZ.BasisY) && pb.PV.Right.IsAlmostEqualTo(XYZ.BasisX) && pb.PV.Top.IsAlmostEqualTo(XYZ.BasisZ));
      // The left end plane sits at the start of the location line and faces outward, along -X.
      Assert.True(pb.BP.Left.Origin.IsAlmostEqualTo(new XYZ(0, 2, 10)) && pb.BP.Left.Normal.IsAlmostEqualTo(-XYZ.BasisX));
      Assert.True(pb.BP.Right.Origin.IsAlmostEqualTo(new XYZ(10, 2, 10)));
      // The length is 10 - 0 = 10, the span of the location line.
      Assert.Equal(10, pb.L_by_Solids, 9);
      // This parser reads no faces, so Faces stays null.
      Assert.Null(pb.Faces);
    }

    [Fact]
    public void OnlyBoundingPlanesMeasuresTheSectionFromTheFaces()
    {
      var parser = new BeamParserOnlyBoundingPlanes
      {
        PositionVectorsCalculator = new BeamPositionVectorsCalculator(),
        SolidsExtractor = new RaftersModel.SolidExtractor(),
        BeamFacesCollector = new RaftersModel.FaceCollector(),
        BoundaryPlanesParser = new RaftersModel.BoundingPlanesParser()
      };

      IParsedBeam pb = parser.Parse(RaftersModel.Beam(doc, 201), Transform.Identity);

      Assert.Equal(6, pb.Faces.Count);
      // The section comes from the box faces: 0.25 wide and 0.5 high, so the top plane is at 10 +
      // 0.5 / 2 = 10.25.
      Assert.Equal(0.25, pb.W_by_Solids, 9);
      Assert.Equal(0.5, pb.H_by_Solids, 9);
      Assert.Equal(10.25, pb.BP.Top.Origin.Z, 9);
      // A roof is no family instance: no position vectors, no parsed beam.
      Assert.Null(parser.Parse(doc.GetElement(new ElementId(301)) as FamilyInstance, Transform.Identity));
    }

    [Fact]
    public void LegacySolidParserMeasuresTheBeamAndGroupsItsFaces()
    {
      var parser = new BeamSolidParser(RaftersModel.Beam(doc, 205));
      parser.ParseGeometry();

      // Beam 205 is an uncut box 24 long: six faces, one per side.
      Assert.Equal(24, parser.L_by_Solids, 9);
      Assert.Equal(0.25, parser.W_by_Solids, 9);
      Assert.Equal(0.5, parser.H_by_Solids, 9);
      Assert.False(parser.IsElementCutted);
      Assert.Single(parser.oBoundingFaces.TopFaces);
      Assert.Single(parser.oBoundingFaces.LeftFaces);
      Assert.Equal(6, parser.oBoundingFaces.AllBoundingFaces.Count);
      Assert.Empty(parser.Cuts);
      // Pins the reference side number returned for Bottom.
      Assert.Equal(2, BeamSolidParser.GetRederenceSide(MeldaBex.GeometryAnalyzer.Enums.CutPosition.Bottom));
    }

    /// <summary>The housing of notched beam 502 is cut by a void: its solid holds less than its solid before cuts.</summary>
    [Fact]
    public void LegacySolidParserSeesABeamIsCut()
    {
      Assert.True(new BeamSolidParser(RaftersModel.Beam(NotchedBeams.Open(), NotchedBeams.Housing)).IsElementCutted);
    }

    [Fact]
    public void LocationLineBoundsTheEndPlanesOfTheLegacyParser()
    {
      var parser = new BeamSolidParser(RaftersModel.Beam(doc, 201));
      // Only the bounding geometry is parsed, so there are end planes and a fence line but no
      // faces.
      parser.ParseBoundingGeometry();

      Assert.Equal(0, parser.oBoundingPlanesByF.Left.Origin.X, 9);
      Assert.Equal(10, parser.oBoundingPlanesByF.Right.Origin.X, 9);
      Assert.Null(parser.oBoundingFaces);
      Assert.Equal(10, parser.TableFenceL.Length, 9);
    }

    [Fact]
    public void CalculatorsAreChosenByCategory()
    {
      var own = new BeamPositionVectorsCalculator();
      // Only structural framing is mapped; every other category falls back to a default
      // calculator.
      var provider = new PositionVectorsCalculatorsProvider(new Dictionary<int, IPositionVectorsCalculator>
      {
        { (int)BuiltInCategory.OST_StructuralFraming, own }
      });

      Assert.Same(own, provider.Provide(RaftersModel.Beam(doc, 201)));
      Assert.IsType<BeamPositionVectorsCalculator>(provider.Provide(doc.GetElement(new ElementId(301))));
      // The fallback instance is not shared: two elements get different calculators.
      Assert.NotSame(provider.Provide(doc.GetElement(new ElementId(301))), provider.Provide(doc.GetElement(new ElementId(302))));
      // A null map is rejected at construction.
      Assert.Throws<ArgumentNullException>(() => new PositionVectorsCalculatorsProvider(null));
    }
  }
}
