using System.Collections.Generic;
using Autodesk.Revit.DB;
using MeldaBex.CommonControls.Filtering.Implementations.CriteriaComparers;
using MeldaBex.CommonControls.Filtering.Implementations.FiltersBy;
using MeldaBex.CommonControls.Filtering.Interfaces;
using MeldaBex.CommonControls.Model;
using Xunit;

namespace MeldaBex.Tests.CommonControls
{
  public class FilterVmModelTests
  {
    // FilterVmModel holds a WPF Visibility, and WPF (PresentationCore) does not load under Mono.
    [Fact(Skip = "WPF does not run under Mono")]
    public void CurrentCriteriaFallsBackToTheFirstOfTheNewFilter()
    {
      var text = new ElementFilterBy { Name = "Mark", Criterias = CriteriaProvider.GetAllStringCriteriaComparers() };
      var number = new ElementFilterBy { Name = "Length", Criterias = CriteriaProvider.GetAllDoubleCriteriaComparers() };
      var model = new FilterVmModel<Element, object> { AvailableFilters = { new EmptyFilterBy(), text, number } };
      var changed = new List<string>();
      model.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

      Assert.Empty(model.AvailableCriterias);
      Assert.Null(model.CurrentCriteria);

      model.CurrentFilter = text;
      model.CurrentCriteria = text.Criterias[6];
      Assert.IsType<IsStringContains>(model.CurrentCriteria);
      Assert.Equal(new[] { "CurrentFilter", "AvailableCriterias", "CurrentCriteria", "CurrentCriteria" }, changed);

      model.CurrentFilter = number;
      Assert.Same(number.Criterias[0], model.CurrentCriteria);

      model.CurrentCriteria = text.Criterias[1];
      model.CurrentFilter = text;
      Assert.Same(text.Criterias[1], model.CurrentCriteria);
      model.CurrentFilter = model.AvailableFilters[0];
      Assert.IsType<EmptyCriteriaComparer>(model.CurrentCriteria);
    }
  }
}
