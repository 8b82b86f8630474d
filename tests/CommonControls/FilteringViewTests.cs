using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using MeldaBex.CommonControls.Filtering.Implementations.CriteriaComparers;
using MeldaBex.CommonControls.Filtering.Implementations.FiltersBy;
using MeldaBex.CommonControls.Filtering.Interfaces;
using MeldaBex.CommonControls.Model;
using MeldaBex.CommonControls.UI.View;
using Xunit;

namespace MeldaBex.Tests.CommonControls
{
  public class FilteringViewTests
  {
    [Fact]
    public void RowOnAFormIsFoundFromEachControlAndFilledFromFilterItems()
    {
      using (var form = new Form())
      {
        // Tag 2 is read back later through the grandparent of each inner control. This checks that
        // every control sits one container deep inside the view.
        var view = new FilteringViewWithNextBooleanOperationSelection { Tag = 2 };
        form.Controls.Add(view);
        // Showing the form gives the combo boxes a binding context. DataSource fills Items only
        // once they have one.
        form.Show();
        var length = new ElementFilterBy { Name = "Length", Criterias = CriteriaProvider.GetAllDoubleCriteriaComparers() };
        var mark = new ElementFilterBy { Name = "Mark", Criterias = CriteriaProvider.GetAllStringCriteriaComparers() };
        view.comboBoxSearchBy.DisplayMember = "Name";
        view.comboBoxSearchBy.DataSource = new List<IFilterBy<Element, object>> { length, mark };
        view.comboBoxBooleanOperation.DataSource = new[] { FilterBooleanOperation.And, FilterBooleanOperation.Or };
        // Mark is selected before the criteria are bound, so the criteria list holds the string
        // comparers.
        view.comboBoxSearchBy.SelectedIndex = 1;
        view.comboBoxFilterCriterias.DisplayMember = "Name";
        view.comboBoxFilterCriterias.DataSource = ((IFilterBy<Element, object>)view.comboBoxSearchBy.SelectedItem).Criterias;
        // Index 4 of the string comparers is IsStringBeginsWith, as the assertion below checks.
        view.comboBoxFilterCriterias.SelectedIndex = 4;

        // Mono's binding reads DisplayMember through the first item's class, so only texts of items of that class are read here.
        Assert.Equal("Length", view.comboBoxSearchBy.GetItemText(view.comboBoxSearchBy.Items[0]));
        Assert.Equal("Mark", view.comboBoxSearchBy.Text);
        Assert.Equal("exist", view.comboBoxFilterCriterias.GetItemText(view.comboBoxFilterCriterias.Items[0]));
        Assert.IsType<IsStringBeginsWith>(view.comboBoxFilterCriterias.SelectedItem);
        // Without a ValueMember, SelectedValue is the enum item itself. The first item, And, is
        // selected by default.
        Assert.Equal(FilterBooleanOperation.And, view.comboBoxBooleanOperation.SelectedValue);
        Control[] reached = { view.comboBoxSearchBy, view.comboBoxFilterCriterias, view.textBoxSearch, view.labelCriteriaCheckMessage, view.comboBoxBooleanOperation };
        foreach (Control control in reached)
        {
          Assert.Equal(2, (int)(control.Parent.Parent as FilteringViewWithNextBooleanOperationSelection).Tag);
        }
      }
    }
  }
}
