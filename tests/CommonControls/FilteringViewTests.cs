using System.Collections.Generic;
using System.Windows.Forms;
using MeldaBex.CommonControls.Model;
using MeldaBex.CommonControls.UI.View;
using Xunit;

namespace MeldaBex.Tests.CommonControls
{
  public class FilteringViewTests
  {
    public class NamedItem
    {
      public string Name { get; set; }
    }

    [Fact]
    public void RowOnAFormIsFoundFromEachControlAndFilledFromItems()
    {
      using (var form = new Form())
      {
        var view = new FilteringViewWithNextBooleanOperationSelection { Tag = 2 };
        form.Controls.Add(view);
        form.Show();
        view.comboBoxSearchBy.DisplayMember = "Name";
        view.comboBoxSearchBy.DataSource = new List<NamedItem> { new NamedItem { Name = "none" }, new NamedItem { Name = "Mark" } };
        view.comboBoxBooleanOperation.DataSource = new[] { FilterBooleanOperation.And, FilterBooleanOperation.Or };
        view.comboBoxSearchBy.SelectedIndex = 1;

        Assert.Equal("Mark", ((NamedItem)view.comboBoxSearchBy.SelectedItem).Name);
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
