using System.Linq;
using Autodesk.Revit.DB;
using MeldaBex.Revit.Extentions.Common.Controls.SortMark.Config;
using MeldaBex.Revit.Extentions.Common.Controls.SortMark.Controllers;
using Xunit;
using static MeldaBex.Tests.SortMark.SortMarkModel;

namespace MeldaBex.Tests.SortMark
{
  public class SMParameterAnalizerTests
  {
    [Fact]
    public void OffersTheParametersOfTheCategorysElements()
    {
      Document doc = Open(new Column("A", 1, 10, "m1"), new Column("B", 2, 10, "m2"));
      SMConfig config = Config(doc);

      // Only the two given elements are scanned for parameters.
      SMParameters parameters = SMParameterAnalizer.CollectParameters(config, new[] { Get(doc, 101), Get(doc, 102) }.ToList());

      var names = parameters.Select(x => x.DisplayName).ToList();
      Assert.Contains("Instance: Zone", names);
      Assert.Contains("Instance: Length", names);
      Assert.Contains("Instance Shared: Code", names);
      Assert.Contains("Type: Type Mark", names);
      Assert.Contains("Type Shared: Profile", names);
      Assert.Contains("Instance: Structural Material", names);   // a built-in checked on the element
      Assert.Contains(config.PredefinedParameters.ParameterRoomNumber, parameters);
      Assert.Contains(config.PredefinedParameters.ParameterFromRoomName, parameters);
      Assert.Contains(config.PredefinedParameters.ParameterPositionX, parameters);
      Assert.Contains(config.PredefinedParameters.ParameterByModelLines, parameters);   // Sort sorts by lines unless told otherwise
      // Every offered parameter is flagged as existing on the elements.
      Assert.All(parameters, x => Assert.True(x.Exists));
      // The elements carry SortMark, so the configured mark parameter exists; compare the last
      // test.
      Assert.True(config.PredefinedParameters.ParameterSortMark.Exists);
      Assert.Equal(SMParameter.ParameterStorageType.Double, parameters.Single(x => x.DisplayName == "Instance: Length").StorageType);
    }

    [Theory]
    [InlineData(3, null, null, "Instance: Zone", "Instance: Length")]       // only String storage
    [InlineData(null, true, null, "Instance: Mark", "Instance: Zone")]      // only built-in parameters
    [InlineData(null, null, null, "Instance: Zone", "")]                    // no filter
    public void FiltersTheOfferedParameters(int? types, bool? builtIn, bool? readOnly, string offered, string notOffered)
    {
      Document doc = Open(new Column("A", 1, 10, "m1"));
      SMConfig config = Config(doc);
      config.FilterParameterTypes = types;
      config.FilterBuiltInParameters = builtIn;
      config.FilterReadonlyParameters = readOnly;

      var names = SMParameterAnalizer.CollectParameters(config, new[] { Get(doc, 101) }.ToList()).Select(x => x.DisplayName).ToList();

      Assert.Contains(offered, names);
      Assert.DoesNotContain(notOffered, names);
    }

    [Fact]
    public void ASortMarkParameterTheElementsLackDoesNotExist()
    {
      Document doc = Open(new Column("A", 1, 10, "m1"));
      // "Comments" is the mark parameter here; the elements lack it, and collecting is what sets
      // Exists to false.
      SMConfig config = Config(doc, "Comments");

      SMParameterAnalizer.CollectParameters(config, new[] { Get(doc, 101) }.ToList());

      Assert.False(config.PredefinedParameters.ParameterSortMark.Exists);
    }
  }
}
