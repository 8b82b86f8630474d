using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using MeldaBex.CommonControls.Filtering.Implementations.Filters;
using MeldaBex.CommonControls.Filtering.Implementations.Filters.ElementFilters;
using MeldaBex.CommonControls.Filtering.Implementations.Filters.ParameterFilters;
using MeldaBex.CommonControls.Filtering.Interfaces;
using MeldaBex.CommonControls.ValueProviders;
using Xunit;

namespace MeldaBex.Tests.CommonControls
{
  public class RuleFilterTests
  {
    private static IFilter<Element> Filter(string name)
    {
      switch (name)
      {
        case "category": return new ElementsCategoryFilter(new List<int> { (int)BuiltInCategory.OST_StructuralFraming });
        case "host": return new FamilyInstanceHostIdFilter(new List<int> { 20 });
        case "wood": return new FamilyInstanceStructuralMaterialFilter(StructuralMaterialType.Wood);
        case "volume": return new IsNonZeroVolumeFilter();
        case "wooden beam": return new IsNonEmptyBeam(StructuralMaterialType.Wood);
        case "rafter": return new IsRafterByNameStart();
        case "has length": return new NotNullParameterFilter(new ParameterByParameterNameProvider("Length"));
        // Every other name, here "mark", gives the non-empty mark filter.
        default: return new NotEmptyMarkFilterProvider().Construct();
      }
    }

    [Theory]
    [InlineData("category", true, true, false)]
    [InlineData("host", true, false, false)]
    [InlineData("wood", true, false, false)]
    [InlineData("volume", true, false, false)]
    [InlineData("wooden beam", true, false, false)]
    [InlineData("rafter", true, false, false)]
    [InlineData("has length", true, false, false)]
    [InlineData("mark", true, false, false)]
    public void FixedRuleKeepsTheElements(string filter, bool rafter, bool steelBeam, bool wall)
    {
      Document doc = FramingModel.Open();

      // The wall fails every rule: it is in another category, is not a family instance of the
      // framing kind, and has no Mark or Length.
      Assert.Equal(new[] { rafter, steelBeam, wall }, new[] { doc.Rafter(), doc.SteelBeam(), doc.Wall() }.Select(Filter(filter).Belongs));
    }

    [Fact]
    public void CategoryFilterNeedsACategoryAndHostFilterAHostList()
    {
      // An empty category list throws ArgumentNullException, not ArgumentException. A null host
      // list, by contrast, makes the filter reject the element instead of throwing.
      Assert.Throws<ArgumentNullException>(() => new ElementsCategoryFilter(new List<int>()));
      Assert.False(new FamilyInstanceHostIdFilter(null).Belongs(FramingModel.Open().Rafter()));
    }
  }
}
