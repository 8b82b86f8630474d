using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using MeldaBex.ElementUtils;
using MeldaBex.Revit.Extentions.ExplodeWall;
using MeldaBex.Revit.UnitUtilities;
using Xunit;

namespace MeldaBex.Tests.Walls
{
  public class ExplodeWallTests
  {
    [Fact]
    public void NewWallOfTheCoreLayer_GetsTheOutlineOffsetsAndParameters()
    {
      var uiApp = WallsModel.Open();
      Document doc = uiApp.ActiveUIDocument.Document;
      Wall a = uiApp.Wall(401), n = uiApp.Wall(406);
      var runner = new CommandRunner(uiApp);
      NewWallInformation info = null;
      uiApp.InTransaction(() =>
      {
        // Layer 1 of A's type is taken as its core layer. The new type's width must equal this
        // layer's width, 0.6.
        CompoundStructureLayer concrete = a.WallType.GetCompoundStructure().GetLayers()[1];
        // The type name carries the layer width converted from API units to display units.
        WallType type = runner.GetNewWallType(concrete, "Concrete " + MyUnit.CovertFromAPI(doc, UnitType.UT_Length, concrete.Width) + " mm", a.WallType, out bool made);
        Assert.True(made);
        Assert.Equal(0.6, type.Width, 6);
        info = new NewWallInformation(type, new WallInformation(a), ((LocationCurve)a.Location).Curve, runner);
        // N receives A's offsets, height, height type and instance values, and the asserts below
        // read them back from N.
        info.RestoreParameters(n);
      });

      // A's outline runs from 0.5 up to Level 2 (10) less 1.
      Assert.Equal(302, info.WallCSL.MaterialId.IntegerValue);
      // The unconnected height is (10 - 1) - 0.5 = 8.5.
      Assert.Equal((0.5, -1.0, 8.5), (info.ProfileZBaseOffset, info.ProfileZTopOffset, info.UnConnectedHeight));
      // Computing the profile must leave A's window, 502, in the model.
      Assert.NotNull(doc.GetElement(new ElementId(502)));
      Assert.Equal(0.5, n.GetParameter(BuiltInParameter.WALL_BASE_OFFSET).AsDouble(), 6);
      Assert.Equal(-1.0, n.GetParameter(BuiltInParameter.WALL_TOP_OFFSET).AsDouble(), 6);
      Assert.Equal(8.5, n.GetParameter(BuiltInParameter.WALL_USER_HEIGHT_PARAM).AsDouble(), 6);
      Assert.Equal(312, n.GetParameter(BuiltInParameter.WALL_HEIGHT_TYPE).AsElementId().IntegerValue);
      Assert.Equal("A comment", n.LookupParameter("Comments").AsString());
      Assert.Equal("N", n.GetParameter(BuiltInParameter.ALL_MODEL_MARK).AsString());
    }

    [Fact]
    public void NewWallOfACurtainWall_WithoutSideFaces_HasAnEmptyProfile()
    {
      var uiApp = WallsModel.Open();
      Wall curtain = uiApp.Wall(407);
      NewWallInformation info = null;
      uiApp.InTransaction(() => info = new NewWallInformation(curtain.WallType, new WallInformation(curtain), ((LocationCurve)curtain.Location).Curve, new CommandRunner(uiApp)));
      // A curtain wall yields no side faces, so the profile stays empty instead of failing.
      Assert.Equal(0, info.Profile.Size);
    }

    [Fact]
    public void FacesWithReferences_AreTheElementsOwnMatchingFaces()
    {
      var uiApp = WallsModel.Open();
      Wall a = uiApp.Wall(401), n = uiApp.Wall(406);
      List<Face> sides = new[] { ShellLayerType.Exterior, ShellLayerType.Interior }
        .Select(s => (Face)a.GetGeometryObjectFromReference(HostObjectUtils.GetSideFaces(a, s)[0])).ToList();
      Assert.Equal(2, NewWallInformation.GetFacesWithReferences(a, sides).Count);
      // Faces taken from A match none of N's faces.
      Assert.Empty(NewWallInformation.GetFacesWithReferences(n, sides));
    }
  }
}
