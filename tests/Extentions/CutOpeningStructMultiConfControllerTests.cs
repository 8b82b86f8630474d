using System;
using System.IO;
using System.Reflection;
using MeldaBex.Revit.Extentions.Common.Controls.Modify2.Controllers.ModifyModlessFormControls;
using MeldaBex.Revit.Extentions.Common.Openings.Controllers;
using Xunit;

namespace MeldaBex.Tests.Extentions
{
  public class CutOpeningStructMultiConfControllerTests
  {
    /// <summary>
    /// Reads the private _elementBrowser field by reflection, so renaming that field breaks these
    /// tests only at run time.
    /// </summary>
    private static ElementBrowser Browser(Modless_MulticonfigurationController controller)
    {
      return (ElementBrowser)typeof(Modless_MulticonfigurationController)
        .GetField("_elementBrowser", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(controller);
    }

    [Fact]
    public void CloseDataRefreshSwitchesFromSelectionOffRefreshesAndReappliesTheSortFilter()
    {
      var controller = new CutOpeningStructMultiConfController(Path.GetTempPath());
      // Read before the flag is forced on, to check that a new controller starts with
      // FromSelection off.
      bool offAtStart = !controller.SortFilterController.FromSelection;
      controller.SortFilterController.FromSelection = true;
      string refreshedWith = null;
      controller.refreshCallback = s => { refreshedWith = s; return true; };

      controller.CloseDataRefresh();

      Assert.True(offAtStart);
      Assert.False(controller.SortFilterController.FromSelection);
      // The refresh callback gets an empty string.
      Assert.Equal("", refreshedWith);
      Assert.False(Browser(controller).FromSelection);
    }

    [Fact]
    public void AFailingRefreshStillSwitchesFromSelectionOffButSkipsTheSortFilter()
    {
      var controller = new CutOpeningStructMultiConfController(Path.GetTempPath());
      controller.SortFilterController.FromSelection = true;
      // A throwing callback takes the failure path: FromSelection still goes off, but the browser
      // keeps its own flag true because the sort filter is not reapplied.
      controller.refreshCallback = s => throw new InvalidOperationException();

      controller.CloseDataRefresh();

      Assert.False(controller.SortFilterController.FromSelection);
      Assert.True(Browser(controller).FromSelection);
    }
  }
}
