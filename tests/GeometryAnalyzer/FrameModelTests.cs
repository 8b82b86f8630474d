using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using MeldaBex.GeometryAnalyzer.Enums;
using MeldaBex.GeometryAnalyzer.FrameModel;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Implementations;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using Xunit;

namespace MeldaBex.Tests.GeometryAnalyzer
{
  public class FrameModelTests
  {
    /// <summary>
    /// xUnit makes a new instance for every test, so each test opens its own copy of the model.
    /// </summary>
    private readonly Document doc = RaftersModel.Open();

    /// <summary>
    /// Rafters 201-204 run along X at z = 10; 205 (x = 3) and 206 (x = 7) cross under them along Y.
    /// </summary>
    [Fact]
    public void FrameLinksCrossingBeamsAndMarksWhereTheyMeet()
    {
      var frame = new FrameModelNew(RaftersModel.PositionVectorsParser(),
        new ConnectedParsedBeamsCollectorByLocationLineIntersectionsAtEndsAndProjectionOnHorizontalPlane(), doc.GetElement(new ElementId(301)));

      // GenerateFrame reports success only because it was given beams; the empty list in the next
      // test returns false.
      Assert.True(frame.GenerateFrame(new[] { 201, 202, 203, 204, 205, 206 }.Select(id => RaftersModel.Beam(doc, id)).ToList()));
      // Connections are collected before marking info, the order the frame is built in; the
      // markings asserted below come from these crossings.
      frame.CollectConnectedFrameBeams();
      frame.CollectMarkingInfo();

      IParsedBeam rafter = frame.FrameBeams.Single(b => b.Beam.Id.IntegerValue == 201);
      IParsedBeam crossing = frame.FrameBeams.Single(b => b.Beam.Id.IntegerValue == 205);
      // Order is asserted too: 205 before 206, as the rafters are met along X.
      Assert.Equal(new[] { 205, 206 }, rafter.ConnectedBeams.Select(b => b.Beam.Id.IntegerValue));
      Assert.Equal(new[] { 201, 202, 203, 204 }, crossing.ConnectedBeams.Select(b => b.Beam.Id.IntegerValue));
      Assert.All(rafter.BeamMarkings(), m => Assert.Equal(CutPosition.Bottom, m.Position));
      // Rounding to 9 places absorbs floating error from the line intersections, leaving the
      // crossings at x = 3 and x = 7.
      Assert.Equal(new[] { 3.0, 7.0 }, rafter.BeamMarkings().Select(m => Math.Round(m.Point.X, 9)));
      Assert.All(crossing.BeamMarkings(), m => Assert.Equal(CutPosition.Top, m.Position));
      // IsAlmostEqualTo compares within Revit's tolerance, not exactly.
      Assert.True(crossing.BeamMarkings()[0].Point.IsAlmostEqualTo(new XYZ(3, 2, 9.25)));
    }

    [Fact]
    public void FrameNeedsItsPartsAndBeams()
    {
      // A null connection collector is rejected when the frame is constructed, not later.
      Assert.Throws<ArgumentNullException>(() => new FrameModelNew(RaftersModel.PositionVectorsParser(), null, doc.GetElement(new ElementId(301))));
      var frame = new FrameModelNew(RaftersModel.PositionVectorsParser(),
        new ConnectedParsedBeamsCollectorByLocationLineIntersectionsAtEndsAndProjectionOnHorizontalPlane(), doc.GetElement(new ElementId(301)));
      Assert.False(frame.GenerateFrame(new List<FamilyInstance>()));
      // Passing 301, the frame's own element, is accepted but adds no frame beams.
      Assert.True(frame.GenerateFrame(new List<FamilyInstance> { doc.GetElement(new ElementId(301)) as FamilyInstance }));
      Assert.Empty(frame.FrameBeams);
    }
  }
}
