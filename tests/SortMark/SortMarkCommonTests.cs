using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using MeldaBex.Revit.Extentions.Common.Controls.SortMark;
using MeldaBex.Revit.Extentions.Common.Controls.SortMark.Config;
using MeldaBex.Revit.Extentions.Utilities;
using MeldaBex.Utilities.AppDomainUtils;
using Xunit;

namespace MeldaBex.Tests.SortMark
{
  [Collection("AppDomain settings")]
  public class SortMarkCommonTests
  {
    private readonly UIApplication uiApp = new UIApplication(new Autodesk.Revit.ApplicationServices.Application());

    public SortMarkCommonTests()
    {
      string model = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "sortmark-" + Guid.NewGuid())).FullName, "sortmark.xml");
      File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SortMark", "sortmark.xml"), model);
      uiApp.OpenAndActivateDocument(model);
    }

    private Document Doc => uiApp.ActiveUIDocument.Document;
    private Element Get(int id) => Doc.GetElement(new ElementId(id));

    [Fact]
    public void FindsTheSelectionsCategoryItsElementsAndBindsTheSharedDataParameter()
    {
      uiApp.ActiveUIDocument.Selection.SetElementIds(new[] { new ElementId(311), new ElementId(201) });   // a level, then a beam
      Category category = SortMarkCommon.GetCategoryFromSelectedElement(uiApp.ActiveUIDocument);

      Assert.Equal((int)BuiltInCategory.OST_StructuralFraming, category.Id.IntegerValue);
      Assert.Equal(new[] { 201, 202, 203, 204, 205 }, SortMarkCommon.GetElementsByCategory(Doc, category).Select(x => x.Id.IntegerValue));
      Assert.Equal(new[] { 201, 202, 203, 204, 205 }, SortMarkCommon.GetElementsByCategory(Doc, BuiltInCategory.OST_StructuralFraming).Select(x => x.Id.IntegerValue));

      SortMarkCommon.CreateSharedParameters(null, uiApp);

      Parameter data = Get(203).LookupParameter(SMConfig.ElementDataParameterName);
      Assert.True(data.IsShared && !data.IsReadOnly && data.StorageType == StorageType.String);
      Assert.Null(Get(101).LookupParameter(SMConfig.ElementDataParameterName));   // the beams' type
      Assert.Null(Get(311).LookupParameter(SMConfig.ElementDataParameterName));   // levels take no bound parameters
      Assert.Equal("", uiApp.Application.SharedParametersFilename);
      string[] file = File.ReadAllLines(ApplicationData.GetFileNameInToolsFolder("T4R_SharedParameters.txt", false));
      Assert.Contains(file, l => l.StartsWith("GROUP\t") && l.EndsWith("\tSortMark"));
      Assert.Contains(file, l => l.StartsWith("PARAM\t") && l.Contains("\t" + SMConfig.ElementDataParameterName + "\tTEXT\t"));
    }

    [Fact]
    public void TurnsAGridSelectionIntoSortsInputs()
    {
      using (var form = new Form())
      {
        var grid = new DataGridView { Dock = DockStyle.Fill, SelectionMode = DataGridViewSelectionMode.CellSelect };
        grid.Columns.Add("Id", "Id");
        grid.Columns.Add("SortMark", "SortMark");
        grid.Columns.Add("Length", "Length");
        foreach (int id in new[] { 201, 202, 203 }) grid.Rows.Add(id, "", 1.0);
        form.Controls.Add(grid);
        form.Show();
        Category category = null;
        string parameterName = null;
        List<Element> elements = null;

        grid.ClearSelection();
        grid.Rows[1].Cells["SortMark"].Selected = true;                      // one writable text cell: its column
        Assert.True(SortMarkCommon.SortMarkGetDataFromDataGrid(ref category, ref parameterName, ref elements, ref grid, Doc));
        Assert.Equal(("Structural Framing", "SortMark"), (category.Name, parameterName));
        Assert.Equal(new[] { 202 }, elements.Select(x => x.Id.IntegerValue));

        grid.ClearSelection();
        grid.Rows[0].Cells["Length"].Selected = true;                        // a number column: the user picks a text parameter
        grid.Rows[2].Cells["Length"].Selected = true;
        bool found;
        using (new DialogDriver().On<InstaceTextParametersGetter.FormTextParameter>(f =>
        {
          f.listBoxParameters.SelectedItem = "Zone";
          f.buttonOK.PerformClick();
        }))
        {
          found = SortMarkCommon.SortMarkGetDataFromDataGrid(ref category, ref parameterName, ref elements, ref grid, Doc);
        }
        Assert.True(found);
        Assert.Equal("Zone", parameterName);
        Assert.Equal(new[] { 201, 203 }, elements.Select(x => x.Id.IntegerValue));

        grid.ClearSelection();
        grid.Rows[1].Cells["Id"].Selected = true;                            // two cells of one row: its element
        grid.Rows[1].Cells["SortMark"].Selected = true;
        using (new DialogDriver().On<InstaceTextParametersGetter.FormTextParameter>(f => f.buttonOK.PerformClick()))   // "SortMark" is chosen at first
        {
          found = SortMarkCommon.SortMarkGetDataFromDataGrid(ref category, ref parameterName, ref elements, ref grid, Doc);
        }
        Assert.True(found);
        Assert.Equal(("Structural Framing", "SortMark"), (category.Name, parameterName));
        Assert.Equal(new[] { 202 }, elements.Select(x => x.Id.IntegerValue));
      }
    }
  }
}
