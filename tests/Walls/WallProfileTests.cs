using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using MeldaBex.Revit.Extentions.Calculate.Profile;
using Xunit;

namespace MeldaBex.Tests.Walls
{
  public class WallProfileTests
  {
    /// <summary>
    /// Endpoints are rounded to two decimals and the strings are sorted, so comparisons ignore
    /// curve order and floating-point noise. Only X and Z are printed.
    /// </summary>
    private static string Text(IEnumerable<Curve> curves) =>
      string.Join(" ", curves.Select(c => $"({c.GetEndPoint(0).X:0.##},{c.GetEndPoint(0).Z:0.##})-({c.GetEndPoint(1).X:0.##},{c.GetEndPoint(1).Z:0.##})").OrderBy(s => s));

    [Fact]
    public void ProfileOfAWallWithAWindow_IsItsOutlineAndTheModelIsRestored()
    {
      var uiApp = WallsModel.Open();
      Document doc = uiApp.ActiveUIDocument.Document;
      Wall a = uiApp.Wall(401);
      var profile = new WallProfile(a);
      CurveArray outline = null, withOpenings = null;
      // Both properties are read inside a transaction, because computing them edits the model.
      uiApp.InTransaction(() => { outline = profile.Profile; withOpenings = profile.ProfileWithOpenings; });

      string rectangle = "(0,0.5)-(20,0.5) (0,9)-(0,0.5) (20,0.5)-(20,9) (20,9)-(0,9)";
      Assert.Equal(rectangle, Text(outline.Cast<Curve>()));
      // The window's hole is a loop of its own in the profile with openings.
      string window = "(10,3)-(8,3) (10,6)-(10,3) (8,3)-(8,6) (8,6)-(10,6)";
      // Text sorts its tokens, so the expected string is sorted the same way.
      Assert.Equal(string.Join(" ", (rectangle + " " + window).Split(' ').OrderBy(s => s)), Text(withOpenings.Cast<Curve>()));
      // The window deleted for the outline is back, and so is its hole in the side face.
      Assert.NotNull(doc.GetElement(new ElementId(502)));
      var face = (PlanarFace)a.GetGeometryObjectFromReference(HostObjectUtils.GetSideFaces(a, ShellLayerType.Exterior)[0]);
      // The two loops are the outer boundary and the window's hole.
      Assert.Equal(2, face.EdgeLoops.Size);
    }

    [Fact]
    public void OutlineCurves_AreSortedIntoTopBottomAndSides()
    {
      var uiApp = WallsModel.Open();
      Wall n = uiApp.Wall(406);
      var face = (PlanarFace)n.GetGeometryObjectFromReference(HostObjectUtils.GetSideFaces(n, ShellLayerType.Exterior)[0]);
      var outline = new CurveArray();
      foreach (Edge e in face.EdgeLoops[0]) outline.Append(e.AsCurve());

      List<Curve> top = WallProfileManager.GetTopCurvesReturnWhatsLeftOfProfile(uiApp.ActiveUIDocument.Document, outline, n,
        Plane.CreateByNormalAndOrigin(face.FaceNormal, face.Origin), out CurveArray bottom, out CurveArray sides);
      Assert.Equal("(10,10)-(0,10)", Text(top));
      Assert.Equal("(0,0)-(10,0)", Text(bottom.Cast<Curve>()));
      Assert.Equal(2, sides.Size);
      // Each top corner ends two curves, so Distinct leaves one X per corner.
      Assert.Equal(new[] { 0.0, 10.0 }, WallProfileManager.GetMaxZProfilePoints(outline).Where(p => p.Z == 10).Select(p => p.X).Distinct().OrderBy(x => x));
    }

    [Fact]
    public void CollinearSegments_AreJoinedIntoARectangle()
    {
      XYZ P(double x, double y) => new XYZ(x, y, 0);
      var lines = new CurveArray();
      // The bottom edge is split at (5,0) into two collinear pieces.
      foreach (var (p, q) in new[] { (P(0, 0), P(5, 0)), (P(5, 0), P(10, 0)), (P(10, 0), P(10, 5)), (P(10, 5), P(0, 5)), (P(0, 5), P(0, 0)) })
        lines.Append(Line.CreateBound(p, q));
      Assert.True(WallProfileManager.IsCurveArrayRectangleAndJoinSegments(ref lines, out CurveArray joined));
      // The two pieces become one curve from (0,0) to (10,0), listed first.
      Assert.True(joined[0].GetEndPoint(0).IsAlmostEqualTo(P(0, 0)) && joined[0].GetEndPoint(1).IsAlmostEqualTo(P(10, 0)));
    }
  }
}
