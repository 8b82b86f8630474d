using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using MeldaBex.CommonControls.Filtering.Implementations;
using MeldaBex.CommonControls.Filtering.Implementations.Filters;
using MeldaBex.CommonControls.Filtering.Implementations.Filters.ElementFilters;
using MeldaBex.CommonControls.Filtering.Interfaces;
using MeldaBex.CommonControls.Model;
using Xunit;

namespace MeldaBex.Tests.CommonControls
{
  public class FilterCompositeTests
  {
    [Theory]
    [InlineData(FilterBooleanOperation.And, false, false)]
    [InlineData(FilterBooleanOperation.Or, true, true)]
    [InlineData((FilterBooleanOperation)7, true, true)]
    public void RafterJoinedWithSteelByTheOperation(FilterBooleanOperation operation, bool rafter, bool steelBeam)
    {
      Document doc = FramingModel.Open();
      ICompositionFilter<Element> filter = new CompositionElementFilterFactory().Construct(operation);
      // The rafter passes only the name filter and the steel beam passes only the material filter.
      // And therefore rejects both, and Or keeps both.
      filter.Filters?.AddRange(new IFilter<Element>[] { new IsRafterByNameStart(), new FamilyInstanceStructuralMaterialFilter(StructuralMaterialType.Steel) });

      Assert.Equal(rafter, filter.Belongs(doc.Rafter()));
      Assert.Equal(steelBeam, filter.Belongs(doc.SteelBeam()));
    }

    [Fact]
    public void MultiCompositeNeedsEveryComposite()
    {
      Document doc = FramingModel.Open();
      var either = new CompositeElementOrFilter { Filters = { new IsRafterByNameStart(), new FamilyInstanceStructuralMaterialFilter(StructuralMaterialType.Steel) } };
      var solid = new CompositeElementAndFilter { Filters = { new IsNonZeroVolumeFilter() } };
      // Every composite must accept. The steel beam passes "either" but has no solid, so "solid"
      // rejects it.
      var multi = new MultiCompositeElementFilter { Filters = { either, solid } };

      Assert.True(multi.Belongs(doc.Rafter()));
      Assert.False(multi.Belongs(doc.SteelBeam()));
      // With no composites at all, both of the multi-composite filters accept everything.
      Assert.True(new MultiCompositeElementFilter().Belongs(doc.SteelBeam()));
      Assert.True(new MultiCompositeElementFilterEmpty().Belongs(doc.SteelBeam()));
    }

    private class SearchFilter : ISearchFilter<object>
    {
      private readonly Func<object, object, bool> belongs;
      public SearchFilter(Func<object, object, bool> belongs) { this.belongs = belongs; }
      public string Guid { get; set; }
      public string Name { get; set; }
      public bool Belongs(object item, object criteria) => belongs(item, criteria);
    }

    [Fact]
    public void SearchCompositesStopAtTheFirstDecidingFilter()
    {
      var yes = new SearchFilter((item, criteria) => item.ToString().Contains(criteria.ToString()));
      var no = new SearchFilter((item, criteria) => false);
      // Any call to this filter fails the test, which proves that each composite stops at the
      // first filter that decides the result.
      var never = new SearchFilter((item, criteria) => throw new InvalidOperationException());

      Assert.False(new CompositeAndSearchFilter(new[] { yes, no, never }).Belongs("Beam", "ea"));
      Assert.True(new CompositeOrSearchFilter(new[] { no, yes, never }).Belongs("Beam", "ea"));
      // An empty And accepts and an empty Or rejects, following the usual identities of the two
      // operations.
      Assert.True(new CompositeAndSearchFilter(new SearchFilter[0]).Belongs("Beam", "x"));
      Assert.False(new CompositeOrSearchFilter(new SearchFilter[0]).Belongs("Beam", "x"));
    }
  }
}
