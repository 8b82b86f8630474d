using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using MeldaBex.CommonControls.Filtering.Interfaces;
using MeldaBex.CommonControls.UI.View;
using MeldaBex.Global;
using MeldaBex.Revit.Extentions.Common.ConfigurationFiles;
using MeldaBex.Revit.Extentions.Common.Controls.SortMark.Config;
using MeldaBex.Revit.Extentions.Common.Controls.SortMark.Controls;
using MeldaBex.Revit.Extentions.Common.Controls.SortMark.HellperClasses;
using MeldaBex.Revit.Extentions.Common.Controls.SortMark.Forms;
using FormGetValue = MeldaBex.Revit.Extentions.Utilities.FormGetValue;
using MeldaBex.Utilities.SerializationUtils;
using Xunit;
using SortMarkTool = MeldaBex.Revit.Extentions.Common.Controls.SortMark.SortMark;

namespace MeldaBex.Tests.SortMark
{
  /// <summary>
  /// SortMark.Sort on the shipped beams (examples/sortmark.xml) with the dialog run for real and
  /// driven through its controls. The configurations live in a new folder given as the active path.
  /// </summary>
  [Collection("AppDomain settings")]
  public class SortMarkDialogTests
  {
    private readonly UIApplication uiApp = new UIApplication(new Autodesk.Revit.ApplicationServices.Application());
    private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "sortmark-" + Guid.NewGuid())).FullName;
    private readonly Category framing;

    public SortMarkDialogTests()
    {
      string model = Path.Combine(folder, "sortmark.xml");
      File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SortMark", "sortmark.xml"), model);
      uiApp.OpenAndActivateDocument(model);
      framing = Doc.Settings.Categories[BuiltInCategory.OST_StructuralFraming];
      var beams = new SMConfig(framing, "SortMark") { ConfigurationName = "Beams", ConfigurationGUID = Guid.NewGuid().ToString() };
      Directory.CreateDirectory(Files);
      beams.Save(Path.Combine(Files, "Beams.xml"));
    }

    private Document Doc => uiApp.ActiveUIDocument.Document;
    private string Files => Path.Combine(folder, "OST_StructuralFraming");
    private string Mark(int id) => Doc.GetElement(new ElementId(id)).LookupParameter("SortMark").AsString();
    private SMConfig Saved(string name) => (SMConfig)Serializer.DeserializeXml(typeof(SMConfig), Path.Combine(Files, name + ".xml"), false, true);

    private FormExitCodes Sort(Category category, ref List<Element> elements, out List<Element> sorted)
    {
      return SortMarkTool.Sort(uiApp, category, "SortMark", ref elements, out sorted, folder, folder);
    }

    private static T C<T>(Form form, string name) where T : Control
    {
      return (T)form.Controls.Find(name, true).Single();
    }

    /// <summary>A button clicks only while it can be seen, so its tab is brought to the front first.</summary>
    private static void Click(Button button)
    {
      for (Control c = button; c != null; c = c.Parent)
        if (c is TabPage page) ((TabControl)page.Parent).SelectedTab = page;
      button.PerformClick();
    }

    private static void Add(MyListBoxCollector collector, string text)
    {
      collector.ListBoxAvailableItems.ClearSelected();
      collector.ListBoxAvailableItems.SelectedItem = collector.ListBoxAvailableItems.Items.Cast<MyListBoxItem>().Single(x => x.Text.EndsWith(text));
      Click(collector.ButtonAdd);
    }

    private static void Filter(FilteringViewWithNextBooleanOperationSelection view, string by, string criterion, string text)
    {
      view.comboBoxSearchBy.SelectedItem = view.comboBoxSearchBy.Items.Cast<IFilterBy<Element, object>>().Single(x => x.Name.EndsWith(by));
      view.comboBoxFilterCriterias.SelectedItem = view.comboBoxFilterCriterias.Items.Cast<ICriteriaComparer<object>>().Single(x => x.Name == criterion);
      view.textBoxSearch.Text = text;
    }

    private static void Choose(ComboBox combo, string text)
    {
      combo.SelectedItem = combo.Items.Cast<object>().Single(x => combo.GetItemText(x) == text);
    }

    [Fact]
    public void OkMarksTheFilteredBeamsAsChosenInTheDialogAndSavesTheConfiguration()
    {
      List<Element> elements = null;
      List<Element> sorted;
      FormExitCodes code;
      string[] texts = null;
      using (new DialogDriver().On<FormSortMark>(f =>
      {
        Add(C<SMParameterCollector>(f, "SmParameterCollectorGroupBy"), ": Zone");
        Add(C<SMParameterCollector>(f, "SmParameterCollectorSortBy"), "Position Y");
        C<RadioButton>(f, "radioButtonDescending").Checked = true;
        var view = C<FilteringViewWithNextBooleanOperationSelection>(f, "simpleFilteringView1");
        Filter(view, ": Mark", "is not equal", "B3");
        // the criterion is read as the list draws it, through DisplayMember
        texts = new[] { C<Label>(f, "LabelCategory").Text, C<Button>(f, "ButtonOK").Text, view.comboBoxFilterCriterias.GetItemText(view.comboBoxFilterCriterias.SelectedItem) };
        SMMarkConfigurator m = C<SMMarkConfigurator>(f, "SmMarkConfiguratorSortMark");
        m.comboBoxParameters.SelectedItem = m.comboBoxParameters.Items.Cast<MyListBoxItem>().Single(x => x.Text == "Instance: Zone *");
        Click(m.buttonAddParameter);
        m.textBoxText.Text = "-";
        Click(m.buttonAddText);
        Click(m.buttonAddNumber);
        C<Button>(f, "ButtonOK").PerformClick();
      }))
      {
        code = Sort(framing, ref elements, out sorted);
      }

      Assert.Equal(FormExitCodes.OK, code);
      Assert.Equal(new[] { "Category:", "OK", "is not equal" }, texts);
      Assert.Equal(new[] { 202, 201, 205, 204 }, sorted.Select(x => x.Id.IntegerValue));
      Assert.Equal(new[] { "A-2", "A-1", null, "B-2", "B-1" }, new[] { 201, 202, 203, 204, 205 }.Select(Mark));
      SMConfig saved = Saved("Beams");
      Assert.True(saved.DescendingSort);
      Assert.Equal(new[] { "Zone" }, saved.ParamsGroupBy.Select(x => x.InternalName));
      Assert.Equal("B3", saved.ElementsFilter[0].Criteria);
      Assert.Equal(3, saved.Mark.Count);
    }

    /// <summary>Model lines 302, then 301, are picked at the prompt: the beams take their order by line, then along it.</summary>
    [Fact]
    public void OkSortsTheBeamsByThePickedModelLines()
    {
      List<Element> elements = null;
      List<Element> sorted;
      FormExitCodes code;
      uiApp.ActiveUIDocument.Selection.Picks.Enqueue(new ElementId(302));
      uiApp.ActiveUIDocument.Selection.Picks.Enqueue(new ElementId(301));
      using (new DialogDriver().On<FormSortMark>(f =>
      {
        Add(C<SMParameterCollector>(f, "SmParameterCollectorSortBy"), "Model Lines");
        C<Button>(f, "ButtonOK").PerformClick();
      }))
      {
        code = Sort(framing, ref elements, out sorted);
      }

      Assert.Equal(FormExitCodes.OK, code);
      Assert.Equal(new[] { 204, 205, 203, 202, 201 }, sorted.Select(x => x.Id.IntegerValue));
      Assert.Equal(new[] { "5", "4", "3", "1", "2" }, new[] { 201, 202, 203, 204, 205 }.Select(Mark));
    }

    [Fact]
    public void SelectByFilteringSelectsTheFilteredBeamsAndWritesNothing()
    {
      List<Element> elements = null;
      List<Element> sorted;
      FormExitCodes code;
      using (new DialogDriver().On<FormSortMark>(f =>
      {
        Filter(C<FilteringViewWithNextBooleanOperationSelection>(f, "simpleFilteringView1"), ": Zone", "equals", "B");
        C<Button>(f, "buttonSelectFiltered").PerformClick();
      }))
      {
        code = Sort(framing, ref elements, out sorted);
      }

      Assert.Equal(FormExitCodes.CONFIG_GENERATED, code);
      Assert.Equal(new[] { 204, 205 }, uiApp.ActiveUIDocument.Selection.GetElementIds().Select(x => x.IntegerValue));
      Assert.Equal(new[] { 204, 205 }, elements.Select(x => x.Id.IntegerValue));
      Assert.Empty(sorted);
      Assert.All(new[] { 201, 202, 203, 204, 205 }, id => Assert.Null(Mark(id)));
    }
      private static void Name(FormGetValue form, string name)
    {
      form.textBoxValue.Text = name;
      form.buttonOK.PerformClick();
    }

    [Fact]
    public void ConfigurationsAreSavedAsRenamedSwitchedAndDeletedAndCancelWritesNothing()
    {
      List<Element> elements = null;
      List<Element> sorted;
      FormExitCodes code;
      string switchedTo = null;
      SMConfigurationControl row = null;
      using (new DialogDriver()
        .On<FormSortMark>(f =>
        {
          row = C<SMConfigurationControl>(f, "smConfigurationControl1");
          C<RadioButton>(f, "radioButtonDescending").Checked = true;
          row.buttonSaveAs.PerformClick();
        })
        .On<FormGetValue>(g => Name(g, "Beams 2"))
        .On<FormSortMark>(f => row.buttonRename.PerformClick())
        .On<FormGetValue>(g => Name(g, "Beams 3"))
        .On<FormSortMark>(f =>
        {
          Choose(row.comboBoxConfigurations, "Beams");
          switchedTo = f.config.ConfigurationName;
          row.buttonDelete.PerformClick();
          C<Button>(f, "ButtonCancel").PerformClick();
        }))
      {
        code = Sort(framing, ref elements, out sorted);
      }

      Assert.Equal(FormExitCodes.CANCEL, code);
      Assert.Equal("Beams", switchedTo);
      Assert.Equal(new[] { "Beams 3.xml" }, Directory.GetFiles(Files, "Beams*.xml").Select(Path.GetFileName));
      Assert.True(Saved("Beams 3").DescendingSort);
      Assert.Equal(5, elements.Count);   // every beam, not trimmed by the filters
      Assert.All(new[] { 201, 202, 203, 204, 205 }, id => Assert.Null(Mark(id)));
    }

    /// <summary>A configuration read from its file, not the row's own object, is assigned: its row is selected and shown.</summary>
    [Fact]
    public void AssigningAConfigurationSelectsItsRow()
    {
      List<Element> elements = null;
      List<Element> sorted;
      string selected = null;
      bool descending = false;
      new SMConfig(framing, "SortMark") { ConfigurationName = "Beams 2", ConfigurationGUID = Guid.NewGuid().ToString(), DescendingSort = true }
        .Save(Path.Combine(Files, "Beams 2.xml"));
      using (new DialogDriver().On<FormSortMark>(f =>
      {
        f.SelectedConfiguration = SerializedTypeProvider.GetObjectAndFileInfoFromFullPath<SMConfig>(Path.Combine(Files, "Beams 2.xml"));
        selected = f.SelectedConfiguration?.Item.ConfigurationName;
        descending = C<RadioButton>(f, "radioButtonDescending").Checked;
        C<Button>(f, "ButtonCancel").PerformClick();
      }))
      {
        Sort(framing, ref elements, out sorted);
      }

      Assert.Equal("Beams 2", selected);
      Assert.True(descending);
    }

    [Fact]
    public void ACategoryWithoutElementsSaysSoAndCancels()
    {
      List<Element> elements = null;
      List<Element> sorted;
      FormExitCodes code;
      string shown = null;
      using (new DialogDriver().On(f => !(f is FormSortMark), f => { shown = f.Text + f.GetType().Name; f.Close(); }))
      {
        code = Sort(Doc.Settings.Categories[BuiltInCategory.OST_StructuralColumns], ref elements, out sorted);
      }

      Assert.Equal(FormExitCodes.CANCEL, code);
      Assert.Contains("MessageBox", shown);
      Assert.Empty(sorted);
    }
  }
}
