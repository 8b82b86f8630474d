using System.Collections.Generic;
using Autodesk.Revit.DB;
using MeldaBex.GeometryAnalyzer.Enums;
using MeldaBex.GeometryAnalyzer.Models;
using MeldaBex.GeometryAnalyzer.ValueObjects;
using Xunit;

namespace MeldaBex.Tests.GeometryAnalyzer
{
  /// <summary>Queries on the planes and faces of rafter 201's box (x 0..10, y 1.875..2.125, z 9.75..10.25).</summary>
  public class BoundingPlanesTests
  {
    private readonly BeamSolidParser parser;

    public BoundingPlanesTests()
    {
      parser = new BeamSolidParser(RaftersModel.Beam(RaftersModel.Open(), 201));
      // This fills both the planes and the faces, and the face tests need both.
      parser.ParseBeamBoundingGeometry();
    }

    [Theory]
    [InlineData(0, 0, 1, CutPosition.Top)]
    [InlineData(0, -1, 0, CutPosition.Front)]
    [InlineData(1, 0, 0, CutPosition.Right)]
    [InlineData(1, 1, 0, CutPosition.None)]
    public void PlaneByNormal(double x, double y, double z, CutPosition expected)
    {
      BoundingPlanes bp = parser.oBoundingPlanesByF;
      CutPosition position = CutPosition.None;

      // position is set through ref. The oblique normal (1,1,0) matches no plane and gives None,
      // and the returned plane is then the one kept for None.
      Plane plane = bp.FindPlaneByNormal(new XYZ(x, y, z), ref position);

      Assert.Equal(expected, position);
      Assert.Equal(expected, bp.FindPositionByNormal(new XYZ(x, y, z)));
      Assert.Same(bp.GetBoundingPlaneByPosition(expected), plane);
    }

    [Theory]
    [InlineData(5, 2, 10, true, true)]
    [InlineData(0, 2, 10, true, true)]
    [InlineData(0, 2, 10, false, false)]
    [InlineData(5, 2.2, 10, false, false)]
    [InlineData(-0.1, 2, 10, false, false)]
    public void PointInside(double x, double y, double z, bool checkOnPlane, bool inside)
    {
      // With checkOnPlane a point on a plane is told apart and is inside; without, it counts as in front.
      Assert.Equal(inside, parser.oBoundingPlanesByF.IsPointInside(new XYZ(x, y, z), checkOnPlane));
    }

    [Fact]
    public void FirstPointInsideTheBox()
    {
      // Outside, on the left plane, inside, inside.
      var points = new List<XYZ> { new XYZ(-1, 2, 10), new XYZ(0, 2, 10), new XYZ(5, 2, 10), new XYZ(6, 2, 10) };

      // The first point inside is returned as the same instance, not a copy. The point on the left
      // plane is skipped, so the answer is points[2].
      Assert.Same(points[2], parser.oBoundingPlanesByF.FindPointInsideBoundary(points));
    }

    [Fact]
    public void FacesOnSidePlanes()
    {
      BoundingPlanes bp = parser.oBoundingPlanesByF;
      BoundingFaces bf = parser.oBoundingFaces;

      Assert.True(bp.FaceIsOnSidePlane(bf.BottomFaces[0]));
      Assert.True(bp.FaceIsOnSidePlane(bf.BottomFaces, out FaceInfo face, out Plane plane, out CutPosition position));
      Assert.Equal(CutPosition.Bottom, position);
      Assert.Same(bp.Bottom, plane);
      // Left faces lie on an end plane, not a side plane, so no plane is found and position falls
      // back to None.
      Assert.False(bp.FaceIsOnSidePlane(bf.LeftFaces, out face, out plane, out position));
      Assert.Equal(CutPosition.None, position);
      Assert.True(bf.Contains(bf.TopFaces[0]));
      // The list itself is returned, so changes made through it reach bf.
      Assert.Same(bf.TopFaces, bf.GetFacesByPosition(CutPosition.Top));
    }
  }
}
