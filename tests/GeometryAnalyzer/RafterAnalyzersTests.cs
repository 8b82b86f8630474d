using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using MeldaBex.GeometryAnalyzer.Analyzers.PositionAnalyzers.BeamPositionAnalyzer.AllRaftersByNama;
using MeldaBex.GeometryAnalyzer.Analyzers.PositionAnalyzers.RafterBeamsHostLookup;
using MeldaBex.Tests.CommonControls;
using Xunit;

namespace MeldaBex.Tests.GeometryAnalyzer
{
  public class RafterAnalyzersTests
  {
    /// <summary>rafters.xml with every point of element <paramref name="id"/> moved.</summary>
    private static Document OpenMoved(int id, Func<double[], double[]> move)
    {
      XDocument xml = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GeometryAnalyzer", "rafters.xml"));
      XElement element = xml.Root.Elements("Element").Single(e => (string)e.Attribute("id") == id.ToString());
      foreach (XElement points in element.Descendants().Where(e => e.Name == "Curve" || e.Name == "Face"))
        points.Value = string.Join("; ", points.Value.Split(';').Select(p =>
          string.Join(" ", move(p.Trim().Split(' ').Select(double.Parse).ToArray()))));
      string file = Path.Combine(Path.GetTempPath(), "rafters-" + Guid.NewGuid().ToString("N") + ".xml");
      xml.Save(file);
      try
      {
        return new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(file);
      }
      finally
      {
        File.Delete(file);
      }
    }

    private static bool Run(Document doc, Func<Document, bool> job)
    {
      using (var transaction = new Transaction(doc, "test"))
      {
        transaction.Start();
        bool result = job(doc);
        transaction.Commit();
        return result;
      }
    }

    private static string Value(Document doc, int id, string name) { return doc.GetElement(new ElementId(id)).LookupParameter(name).AsString(); }

    /// <summary>
    /// Rafters along X (start x = 0, hand +X, facing +Y) lie over crossing rafters at x = 3 and 7: marked on
    /// their bottom (side 2) at 3 ft = 914 mm and 7 ft = 2134 mm. The crossing rafters (start y = 0) are marked
    /// on their top (side 4) under each rafter: y = 2, 4, 12, 22 ft.
    /// </summary>
    [Theory]
    [InlineData(201, "2;914;2134")]
    [InlineData(205, "4;610;1219;3658;6706")]
    public void RafterPositionsWriteSideAndMarkingDistances(int id, string expected)
    {
      Document doc = RaftersModel.Open();

      Assert.True(Run(doc, d => RaftersPositionAnalyzerFactory.Construct(d).CalculatePositions()));

      Assert.Equal(expected, Value(doc, id, "CNC Part Position"));
    }

    /// <summary>Crossing rafter 206 lifted 1.5 ft over the rafters: their markings fall on two sides, one group each.</summary>
    [Fact]
    public void RafterPositionsGroupMarkingsBySide()
    {
      Document doc = OpenMoved(206, p => new[] { p[0], p[1], p[2] + 1.5 });

      Assert.True(Run(doc, d => RaftersPositionAnalyzerFactory.Construct(d).CalculatePositions()));

      Assert.Equal("2;914; 4;2134", Value(doc, 201, "CNC Part Position"));
      Assert.Equal("2;610;1219;3658;6706", Value(doc, 206, "CNC Part Position"));
    }

    /// <summary>RA holds 201 and 202, RB holds 203; 204 is under no roof and the crossing rafters run below both.
    /// An old mark is cleared.</summary>
    [Fact]
    public void RoofLookupWritesTheMarkOfTheRafterRoof()
    {
      Document doc = RaftersModel.Open();
      Run(doc, d => d.GetElement(new ElementId(204)).LookupParameter("FM HostMemberSortMark").Set("old"));

      Assert.True(Run(doc, d => RafterBeamsRoofLookupFactory.Construct(d, StructuralMaterialType.Wood).SearchAndWriteHostId()));

      Assert.Equal(new[] { "RA", "RA", "RB", "", "", "" },
        new[] { 201, 202, 203, 204, 205, 206 }.Select(id => Value(doc, id, "FM HostMemberSortMark")));
    }

    /// <summary>Roof RB stretched from y = 10 down to y = 3 also holds rafter 202, which then gets no mark.</summary>
    [Fact]
    public void RoofLookupLeavesARafterInTwoRoofsEmpty()
    {
      Document doc = OpenMoved(302, p => new[] { p[0], p[1] == 10 ? 3 : p[1], p[2] });

      Assert.True(Run(doc, d => RafterBeamsRoofLookupFactory.Construct(d, StructuralMaterialType.Wood).SearchAndWriteHostId()));

      Assert.Equal(new[] { "RA", "", "RB" }, new[] { 201, 202, 203 }.Select(id => Value(doc, id, "FM HostMemberSortMark")));
    }

    /// <summary>Of the framing, only the wooden rafter 12 (not the steel beam 16 of another family) for wood; none for steel.</summary>
    [Theory]
    [InlineData(StructuralMaterialType.Wood, new[] { 12 })]
    [InlineData(StructuralMaterialType.Steel, new int[0])]
    public void RaftersProviderGivesOnlyTheRafters(StructuralMaterialType material, int[] expected)
    {
      Assert.Equal(expected, new RaftersProviderFactory(material).Construct().Provide(FramingModel.Open()).Select(e => e.Id.IntegerValue));
    }
  }
}
