using System.Linq;
using Autodesk.Revit.DB;
using MeldaBex.GeometryAnalyzer.Enums;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Filters;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Implementations;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using MeldaBex.GeometryAnalyzer.Models;
using Xunit;

namespace MeldaBex.Tests.GeometryAnalyzer
{
  /// <summary>Dovetail 401 and bolt 402 are hosted by beam 205; dovetail 403 sits at the start of beam 204, bolt 404 at its end.</summary>
  public class DovetailTests
  {
    private readonly Document doc = RaftersModel.Open();

    private IParsedBeam Parse(int id)
    {
      return RaftersModel.PositionVectorsParser().Parse(RaftersModel.Beam(doc, id), Transform.Identity);
    }

    [Fact]
    public void DovetailsOnTheBeamBecomeMortiseCuts()
    {
      IParsedBeam pb = Parse(205);

      // Only dovetail 401 is collected; bolt 402 on the same beam is left out. It becomes a single
      // mortise cut with the dovetail as the cutting element.
      new StructuralConnectorsOnBeamCollector().SearchForStructuralConnectorsOnBeam(pb);

      Assert.Equal(new[] { 401 }, pb.StructuralConnectorsOnBeam().Select(c => c.Id.IntegerValue));
      CutInfo cut = Assert.Single(pb.Cuts);
      Assert.Equal(CutType.DovtailMortise, cut.Type);
      Assert.Equal(401, cut.CuttingElement.Id.IntegerValue);
    }

    /// <summary>Dovetail 701 of notches.xml is not hosted by beam 502 but cuts its housing with its void.</summary>
    [Fact]
    public void ADovetailCuttingTheBeamBecomesAMortiseCut()
    {
      // Beam 502 hosts no dovetail; 701 is found because its void cuts the housing.
      IParsedBeam pb = RaftersModel.PositionVectorsParser().Parse(RaftersModel.Beam(NotchedBeams.Open(), NotchedBeams.Housing), Transform.Identity);

      new StructuralConnectorsOnBeamCollector().SearchForStructuralConnectorsOnBeam(pb);

      CutInfo cut = Assert.Single(pb.Cuts);
      Assert.Equal(CutType.DovtailMortise, cut.Type);
      Assert.Equal(701, cut.CuttingElement.Id.IntegerValue);
    }

    [Fact]
    public void OnlyADovetailAtAnEndBecomesATenon()
    {
      IParsedBeam pb = Parse(204);

      // Start dovetail 403 becomes a tenon at the left end. Bolt 404 is no dovetail, so the end
      // connection stays null.
      new StructuralConnectorsOnBeamEndsCollector().SearchForStructuralConnectorsOnBeamEnds(pb);

      Assert.Equal(403, pb.StructuralConnectionOnStart().Id.IntegerValue);
      Assert.Null(pb.StructuralConnectionOnEnd());
      CutInfo cut = Assert.Single(pb.Cuts);
      Assert.Equal(CutType.DovtailTenon, cut.Type);
      Assert.Equal(CutPosition.Left, cut.Position);
      Assert.Equal(new[] { 403 }, pb.StructuralConnectorsOnEnds().Select(c => c.Id.IntegerValue));
    }

    [Theory]
    [InlineData(401, false)]
    [InlineData(402, true)]
    [InlineData(301, false)]
    public void IsNotDovtail(int id, bool belongs)
    {
      // Belongs is true only for bolt 402; both dovetail 401 and roof 301 give false.
      Assert.Equal(belongs, new IsNotDovtail().Belongs(doc.GetElement(new ElementId(id))));
    }
  }
}
