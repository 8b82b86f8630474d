using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using MeldaBex.Revit.Extentions.Calculate.Profile;
using Xunit;

namespace MeldaBex.Tests.Walls
{
  public class LayersTests
  {
    [Fact]
    public void LayersOfAWallAndAFloor_AreThereCoreLayerAndParts()
    {
      var uiApp = WallsModel.Open();
      Document doc = uiApp.ActiveUIDocument.Document;
      Wall a = uiApp.Wall(401);

      // A runs along +X with its exterior at -Y: brick 0.3, concrete core 0.6, plaster 0.1.
      List<CompoundStructureLayerInfo> layers = HostObjectProfileUtilities.GetAllLayers(a);
      Assert.Equal(new[] { -0.35, 0.1, 0.45 }, layers.Select(l => System.Math.Round(l.CenterCurve.GetEndPoint(0).Y, 6)));
      Assert.Equal(new[] { false, true, false }, layers.Select(l => l.IsInCoreBoundary));
      Assert.Equal(new[] { true, true, false }, layers.Select(l => l.IsExteriorFromCore));
      Assert.Equal("Concrete", HostObjectProfileUtilities.GetCoreLayers(a).Single().GetMaterialName(doc));
      Assert.Equal(302, HostObjectProfileUtilities.GetCoreLayer(a).Layer.MaterialId.IntegerValue);
      Curve core = HostObjectProfileUtilities.GetCoreLayerCurve(a, out double width);
      Assert.Equal(0.6, width, 6);
      Assert.True(core.GetEndPoint(0).IsAlmostEqualTo(new XYZ(0, 0.1, 0)) && core.GetEndPoint(1).IsAlmostEqualTo(new XYZ(20, 0.1, 0)));
      Assert.True(HostObjectProfileUtilities.ValidateCoreLayers(a, out string message), message);

      // The floor's top face is at 0 and its layers run down from it.
      var floor = (Floor)doc.GetElement(new ElementId(600));
      Assert.Equal(new[] { -0.1, -0.5, -0.9 }, HostObjectProfileUtilities.GetAllLayers(floor).Select(l => System.Math.Round(l.CenterCurve.GetEndPoint(0).Z, 6)));
      Assert.Equal(0.6, HostObjectProfileUtilities.GetCoreLayers(floor).Single().Layer.Width, 6);

      // A curtain wall gets the eight placeholder layers, the sixth its core.
      List<CompoundStructureLayerInfo> curtain = HostObjectProfileUtilities.GetAllLayers(uiApp.Wall(407));
      Assert.Equal(8, curtain.Count);
      Assert.All(curtain, l => Assert.True(CompoundStructureLayerInfo.IsDummyCurtainWallLayerMaterialId(l.Layer.MaterialId)));
      Assert.Equal(5, curtain.Single(l => l.IsInCoreBoundary).LayerIndexByLayer);

      // Each part goes to the layer its centroid lies in.
      var parts = new[] { 701, 702 }.Select(id => (Part)doc.GetElement(new ElementId(id))).ToList();
      var bound = HostObjectProfileUtilities.BindLayersWithParts(doc, layers, parts, XYZ.BasisZ);
      Assert.Equal(new[] { "Brick part|", "Concrete part|", "|" }, bound.Select(t => string.Join(",", t.Item2.Select(p => p.Name)) + "|"));
    }
  }
}
