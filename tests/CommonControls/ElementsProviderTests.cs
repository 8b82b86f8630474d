using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using MeldaBex.CommonControls.Filtering.Implementations;
using MeldaBex.CommonControls.Filtering.Implementations.Filters;
using MeldaBex.CommonControls.ValueProviders.Implementations.ElementValues;
using MeldaBex.CommonControls.ValueProviders.Implementations.Elements;
using MeldaBex.CommonControls.ValueProviders.Interfaces;
using Xunit;

namespace MeldaBex.Tests.CommonControls
{
  public class ElementsProviderTests
  {
    [Theory]
    [InlineData("framing", new[] { 12, 16 })]
    [InlineData("roofs", new[] { 30 })]
    [InlineData("connections", new[] { 40 })]
    [InlineData("none", new int[0])]
    public void ElementsOfTheCategoryAreProvided(string provider, int[] ids)
    {
      // Any other name, such as "none", falls through to the empty provider, which gives no
      // elements.
      IValueProvider<Document, List<Element>> elements = provider == "framing" ? new StructuralFramingBeamsProvider()
        : provider == "roofs" ? new RoofProvider()
        : provider == "connections" ? new StructuralConnectionsProvider()
        : (IValueProvider<Document, List<Element>>)new ElementsProviderEmpty();

      // Ids are sorted before comparing, so the order the provider returns does not matter. Rafter
      // 12 and steel beam 16 are both structural framing.
      Assert.Equal(ids, elements.Provide(FramingModel.Open()).Select(e => e.Id.IntegerValue).OrderBy(i => i));
    }

    [Fact]
    public void ProviderWithFilterKeepsTheElementsTheFilterAccepts()
    {
      var rafters = new MultiCompositeElementFilter { Filters = { new CompositeElementAndFilter { Filters = { new IsRafterByNameStart() } } } };

      Assert.Equal(new[] { 12 }, new ElementsProviderWithFiler(new StructuralFramingBeamsProvider(), rafters).Provide(FramingModel.Open()).Select(e => e.Id.IntegerValue));
      Assert.Empty(new ElementsProviderWithFiler(new ElementsProviderEmpty(), rafters).Provide(FramingModel.Open()));
      // A null filter is rejected when the provider is constructed, before Provide is ever called.
      Assert.Throws<ArgumentNullException>(() => new ElementsProviderWithFiler(new RoofProvider(), null));
    }
  }
}
