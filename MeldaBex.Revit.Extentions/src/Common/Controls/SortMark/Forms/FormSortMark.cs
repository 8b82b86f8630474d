/*
 * Code-behind for the sort-and-mark dialog, which edits one SMConfig in place and lists saved
 * configurations in a combo box bound to a DataTable. The configuration buttons are forwarded as
 * events, so an outside listener loads, saves, renames and deletes. The constructor runs Initalize
 * to store the parameters and config and drop disabled tabs. Load then runs OnLoad to push config
 * into the controls, FillAvailableFilters to build the filter choices, and SetFilteringByConfig to
 * restore up to three saved element filters. The isLoaded flag keeps filter handlers from writing
 * into config while controls are being filled. OK and "Select by Filtering" copy the filters into
 * config, raise SaveConfiguration and close the form.
 */
using MeldaBex.Revit.Extentions.Common;
using MeldaBex.Revit.Extentions.Common.ConfigurationFiles;
using MeldaBex.Revit.Extentions.Common.Controls.SortMark.Config;
using MeldaBex.Revit.Extentions.Utilities;
using MeldaBex.Utilities;
using MeldaBex.Utilities.AppDomainUtils;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using MeldaBex.Revit.Extentions.Common.Controls.SortMark.Controls;
using MeldaBex.CommonControls.Filtering.Implementations.CriteriaComparers;
using MeldaBex.CommonControls.Filtering.Interfaces;
using MeldaBex.CommonControls.Filtering.Implementations.FiltersBy;
using MeldaBex.CommonControls.UI.View;
using System.Data.SqlTypes;
using MeldaBex.CommonControls.Filtering.Implementations;
using MeldaBex.CommonControls.ValueChecking.Implementations;
using MeldaBex.CommonControls.ValueChecking.Interfaces;
using MeldaBex.CommonControls.ValueConverter.Implementations;
using MeldaBex.CommonControls.ValueConverter.Interfaces;
using MeldaBex.CommonControls.ValueProviders;
using MeldaBex.Revit.UnitUtilities;
using MeldaBex.CommonControls.Model;
using MeldaBex.CommonControls.ValueProviders.Implementations;
using MeldaBex.CommonControls.ValueProviders.Implementations.ElementProperties;
using MeldaBex.Utilities.Comparers;
using MeldaBex.CommonControls.ValueProviders.Interfaces;
using Mui = Ac.Mui;
using Form = System.Windows.Forms.Form;
using TextBox = System.Windows.Forms.TextBox;
using ComboBox = System.Windows.Forms.ComboBox;

namespace MeldaBex.Revit.Extentions.Common.Controls.SortMark.Forms
{
    [DesignerGenerated()]
    partial class FormSortMark : Form, IConfigurationView<DeserializedObjectFromFile<SMConfig>>, F1Help
    {
        /// <summary>
        /// Passed to SetSortByLines on every configuration handed to LoadConfiguration.
        /// EnableSubNumbering and EnableEnums below are copied the same way, before Initalize reads
        /// them to decide which tabs to remove.
        /// </summary>
        public bool setSortByLines;
        public bool EnableSubNumbering;
        public bool EnableEnums;
        /// <summary>
        /// Used for the active document when building unit-aware filters and when opening the
        /// parameter picker. The constructor does not set it, so the owner must assign it before
        /// the form loads.
        /// </summary>
        public UIApplication _uiApp;
        /// <summary>
        /// Chosen at load time: true places the form at the mouse, false restores position data
        /// through the form settings manager.
        /// </summary>
        public bool SetFormLocationByMouse;
        /// <summary>
        /// The configuration being edited. Checkbox, radio and filter handlers write into it
        /// directly as the user works, and LoadConfiguration replaces it with the newly loaded
        /// item.
        /// </summary>
        public SMConfig config;
        private SMParameters @params;
        private Category _category;
        /// <summary>
        /// Shown as the element count in the header when globalMode is false.
        /// </summary>
        private int elementCount;
        /// <summary>
        /// Replaces the PredefinedParameters of each loaded configuration; only that
        /// configuration's sort mark parameter is carried over into it.
        /// </summary>
        public SMPredefinedParameters PredefinedParameters = new SMPredefinedParameters();
        /// <summary>
        /// Gate for writing filter edits into config. While it is false, the criteria and
        /// boolean-operation handlers do nothing and SetFilteringByConfig returns at once. OnLoad
        /// sets it to true at its end, and Load and SetFilteringByConfig lower it briefly around
        /// data binding.
        /// </summary>
        public bool isLoaded = false;
        /// <summary>
        /// When true, the elements label shows a localized "all" text instead of elementCount.
        /// </summary>
        bool globalMode = true;
        /// <summary>
        /// Filter choices built by FillAvailableFilters, sorted by name, with an EmptyFilterBy in
        /// slot 0. A saved filter is matched to an entry here by GUID.
        /// </summary>
        private List<IFilterBy<Element, object>> AvailableFilters {get;set;} = new List<IFilterBy<Element, object>>();
        /// <summary>
        /// The three filter views in Tag order. Index i here is also index i in
        /// config.ElementsFilter.
        /// </summary>
        List<FilteringViewWithNextBooleanOperationSelection> _filterViews = new List<FilteringViewWithNextBooleanOperationSelection>();

        /// <summary>
        /// Raised for an outside listener; the form itself never reads or writes configuration
        /// files.
        /// </summary>
        public event EventHandler ConfigurationChanged;
        public event EventHandler NewConfiguration;
        public event EventHandler SaveConfiguration;
        public event EventHandler DeleteConfiguration;
        public event EventHandler RenameConfiguration;
        public event EventHandler SetDefaultConfiguration;

        /// <summary>
        /// Reads the wrapper stored in the "Element" column of the selected combo row. It returns
        /// null when nothing is selected, when the item is not a DataRowView, or on any exception.
        /// The setter selects by GUID through SetConfiguration.
        /// </summary>
        public DeserializedObjectFromFile<SMConfig> SelectedConfiguration
        {
            get
            {
                try
                {
                    var row = smConfigurationControl1.comboBoxConfigurations.SelectedItem as System.Data.DataRowView;
                    if (row != null)
                    {
                        return row.Row["Element"] as DeserializedObjectFromFile<SMConfig>;
                    }
                }
                catch
                {

                }
                return null;
            }
            set
            {
                SetConfiguration(value);
            }
        }

        /// <summary>
        /// Binds the sorted table built by PrepareDataTableOfConfigurations. Rows show the "Name"
        /// column, and the "Element" column holds the wrapper that SelectedConfiguration returns.
        /// Any exception is swallowed and the combo keeps its previous source.
        /// </summary>
        public void LoadConfigurations(IEnumerable<DeserializedObjectFromFile<SMConfig>> configurations)
        {
            try
            {
                var table = PrepareDataTableOfConfigurations(configurations);
                smConfigurationControl1.comboBoxConfigurations.DataSource = table;
                smConfigurationControl1.comboBoxConfigurations.DisplayMember = "Name";
                smConfigurationControl1.comboBoxConfigurations.ValueMember = "Element";
            }
            catch
            {

            }
        }

        /// <summary>
        /// Prepares a configuration with this form's settings and then rebuilds the form from it. A
        /// null configuration does nothing. If preparation throws, the rest of it is skipped, but
        /// Initalize and OnLoad still run.
        /// </summary>
        public void LoadConfiguration(DeserializedObjectFromFile<SMConfig> configuration)
        {
            try
            {
                if (configuration != null)
                {
                    try
                    {
                        // SetData runs first, before parameters are checked, so the item has the
                        // application before FixAndRemoveNonAvailableParams filters its parameters
                        // against the current @params.
                        configuration.Item.SetData(_uiApp);
                        configuration.Item.EnableEnums = EnableEnums;
                        configuration.Item.EnableSubNumbering = EnableSubNumbering;
                        configuration.Item.SetSortByLines(setSortByLines);
                        configuration.Item.FixAndRemoveNonAvailableParams(@params);
                        // The sort mark parameter is kept aside because the next line swaps in the
                        // form's PredefinedParameters. Putting it back preserves the output
                        // parameter chosen in the loaded configuration.
                        var sortMarkParameter = configuration.Item.PredefinedParameters.ParameterSortMark;
                        configuration.Item.PredefinedParameters = PredefinedParameters;
                        configuration.Item.PredefinedParameters.ParameterSortMark = sortMarkParameter;
                    }
                    catch
                    {

                    }
                    // Makes the item the current config; OnLoad then refreshes every control and
                    // sets isLoaded.
                    Initalize(@params, configuration.Item, globalMode, elementCount);
                    OnLoad();
                    try
                    {
                        // A configuration whose GUID is "-1" turns off delete, rename and save,
                        // leaving only save-as; any other GUID turns them on.
                        EnableDisableConfigurationButtons(configuration.Item.ConfigurationGUID != "-1");
                    }
                    catch
                    {

                    }
                }
            }
            catch
            {

            }
        }

        private void EnableDisableConfigurationButtons(bool enable)
        {
            smConfigurationControl1.buttonDelete.Enabled = enable;
            smConfigurationControl1.buttonRename.Enabled = enable;
            smConfigurationControl1.buttonSave.Enabled = enable;
        }

        /// <summary>
        /// Builds a two-column table, "Name" for display and "Element" for the wrapper. It returns
        /// null if anything throws, for example when the sequence is null.
        /// </summary>
        private static System.Data.DataTable PrepareDataTableOfConfigurations(IEnumerable<DeserializedObjectFromFile<SMConfig>> configurations)
        {
            try
            {
                var table = new System.Data.DataTable();
                table.Columns.Add("Name", typeof(string));
                table.Columns.Add("Element", typeof(DeserializedObjectFromFile<SMConfig>));
                foreach (var configuration in configurations)
                {
                    // One row per configuration. Duplicate names are allowed; the rows stay
                    // separate objects.
                    table.Rows.Add(configuration.Item.ConfigurationName, configuration);
                }
                // Sorting the default view makes the bound combo list configurations
                // alphabetically rather than in input order.
                table.DefaultView.Sort = "Name";
                return table;
            }
            catch
            {

            }
            return null;
        }

        /// <summary>
        /// Forwards the combo's change, with the combo as sender, to whoever listens for
        /// ConfigurationChanged.
        /// </summary>
        private void comboBoxConfigurations_SelectedValueChanged(object sender, EventArgs e)
        {
            if (ConfigurationChanged != null)
            {
                ConfigurationChanged(sender, e);
            }
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            if (DeleteConfiguration != null)
            {
                DeleteConfiguration(sender, e);
            }
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            if (SaveConfiguration != null)
            {
                SaveConfiguration(sender, e);
            }
        }

        private void buttonSaveAs_Click(object sender, EventArgs e)
        {
            if (NewConfiguration != null)
            {
                NewConfiguration(sender, e);
            }
        }

        private void buttonRename_Click(object sender, EventArgs e)
        {
            if (RenameConfiguration != null)
            {
                RenameConfiguration(sender, e);
            }
        }

        /// <summary>
        /// Walks all combo rows and selects each one whose wrapped GUID equals item's, so with
        /// duplicate GUIDs the last match stays selected. A null item changes nothing, and rows
        /// that fail the cast or lookup are skipped.
        /// </summary>
        public void SetConfiguration(DeserializedObjectFromFile<SMConfig> item)
        {
            try
            {
                if (item != null)
                {
                    foreach (System.Data.DataRowView row in smConfigurationControl1.comboBoxConfigurations.Items)
                    {
                        try
                        {
                            if ((row.Row["Element"] as DeserializedObjectFromFile<SMConfig>).Item.ConfigurationGUID == item.Item.ConfigurationGUID)
                            {
                                smConfigurationControl1.comboBoxConfigurations.SelectedItem = row;
                            }
                        }
                        catch
                        {

                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// InitializeComponent must run first so the controls exist. Initalize runs before any
        /// filter handler is attached, while isLoaded is still false, so its SetFilteringByConfig
        /// call returns without effect. Saved filters are restored later, during Load.
        /// </summary>
        public FormSortMark(SMParameters @params, ref SMConfig config, bool globalMode, int elementCount, Category category)
        {


            this.InitializeComponent();
            // Widens the configuration combo by 24 pixels.
            smConfigurationControl1.comboBoxConfigurations.Width += 24;
            _category = category;

            Initalize(@params, config, globalMode, elementCount);
            smConfigurationControl1.comboBoxConfigurations.SelectedValueChanged += comboBoxConfigurations_SelectedValueChanged;
            smConfigurationControl1.buttonDelete.Click += buttonDelete_Click;
            smConfigurationControl1.buttonSave.Click += buttonSave_Click;
            smConfigurationControl1.buttonSaveAs.Click += buttonSaveAs_Click;
            smConfigurationControl1.buttonRename.Click += buttonRename_Click;


            // The third view is the last filter, so it has no join to a following one; its
            // boolean-operation combo is hidden and gets no handler below.
            simpleFilteringView3.comboBoxBooleanOperation.Visible = false;

            // Each handler reads this Tag back through Parent.Parent to find the index into
            // _filterViews and config.ElementsFilter. It must match the order the views are added
            // to _filterViews.
            simpleFilteringView1.Tag = 0;
            simpleFilteringView2.Tag = 1;
            simpleFilteringView3.Tag = 2;


            // Changing the search-by choice resets that view's text and criteria list.
            simpleFilteringView1.comboBoxSearchBy.SelectedIndexChanged += comboBoxSearchBy_SelectedIndexChanged1;
            simpleFilteringView2.comboBoxSearchBy.SelectedIndexChanged += comboBoxSearchBy_SelectedIndexChanged2;
            simpleFilteringView3.comboBoxSearchBy.SelectedIndexChanged += comboBoxSearchBy_SelectedIndexChanged3;

            // Changing the criteria stores it into config once isLoaded is true.
            simpleFilteringView1.comboBoxFilterCriterias.SelectedIndexChanged += comboBoxSearchCriteria_SelectedIndexChanged1;
            simpleFilteringView2.comboBoxFilterCriterias.SelectedIndexChanged += comboBoxSearchCriteria_SelectedIndexChanged2;
            simpleFilteringView3.comboBoxFilterCriterias.SelectedIndexChanged += comboBoxSearchCriteria_SelectedIndexChanged3;


            // Typing re-validates the view's text and recomputes whether OK is enabled.
            simpleFilteringView1.textBoxSearch.TextChanged += TextBoxSearch1_TextChanged;
            simpleFilteringView2.textBoxSearch.TextChanged += TextBoxSearch2_TextChanged;
            simpleFilteringView3.textBoxSearch.TextChanged += TextBoxSearch3_TextChanged;

            // Only the first two views join to a following filter.
            simpleFilteringView1.comboBoxBooleanOperation.SelectedIndexChanged += comboBoxBooleanOperation_SelectedIndexChanged1;
            simpleFilteringView2.comboBoxBooleanOperation.SelectedIndexChanged += comboBoxBooleanOperation_SelectedIndexChanged2;

            // Localizes the configurations group title.
            groupBoxConfigurations.Text = Mui.Localization.GetString("FormSDConfig_GroupConfiguration");

            // Added in Tag order, so _filterViews[tag] returns the view that raised an event.
            _filterViews.Add(simpleFilteringView1);
            _filterViews.Add(simpleFilteringView2);
            _filterViews.Add(simpleFilteringView3);

        }

        /// <summary>
        /// The text box must sit two levels below its filtering view and that view's Tag must be an
        /// int; the index is taken from there.
        /// </summary>
        private void TextBoxSearch1_TextChanged(object sender, EventArgs e)
        {
            var index =(int) ((sender as TextBox).Parent.Parent as FilteringViewWithNextBooleanOperationSelection).Tag;
            TextBoxSearch_TextChanged(_filterViews[index],index);
        }
        private void TextBoxSearch2_TextChanged(object sender, EventArgs e)
        {
            var index = (int)((sender as TextBox).Parent.Parent as FilteringViewWithNextBooleanOperationSelection).Tag;
            TextBoxSearch_TextChanged(_filterViews[index],index);
        }
        private void TextBoxSearch3_TextChanged(object sender, EventArgs e)
        {
            var index = (int)((sender as TextBox).Parent.Parent as FilteringViewWithNextBooleanOperationSelection).Tag;
            TextBoxSearch_TextChanged(_filterViews[index],index);
        }

        /// <summary>
        /// Validates the view's text against the selected filter's value checker. The message shows
        /// only when the text is not blank and the checker rejects it; blank text clears the
        /// message. The OK state is recomputed even if validation throws.
        /// </summary>
        private void TextBoxSearch_TextChanged(FilteringViewWithNextBooleanOperationSelection filterView,int index)
        {
            try
            {
                var filterBy = filterView.comboBoxSearchBy.SelectedItem as IFilterBy<Element, object>;

                if (filterBy != null)
                {
                    filterView.labelCriteriaCheckMessage.Visible = !string.IsNullOrWhiteSpace(filterView.textBoxSearch.Text) && !filterBy.CriteriaValueChecker.CheckValue(filterView.textBoxSearch.Text);
                    filterView.labelCriteriaCheckMessage.Text = string.IsNullOrWhiteSpace(filterView.textBoxSearch.Text) ? "" : filterBy.CriteriaValueChecker.CheckMessage;
                }
            }
            catch
            {

            }
            SetOKButtonEnabled();
        }
        /// <summary>
        /// OK is enabled only while none of the three views shows a validation message. "Select by
        /// Filtering" is not tied to this check.
        /// </summary>
        private void SetOKButtonEnabled()
        {
            ButtonOK.Enabled =! simpleFilteringView1.labelCriteriaCheckMessage.Visible && !simpleFilteringView2.labelCriteriaCheckMessage.Visible && !simpleFilteringView3.labelCriteriaCheckMessage.Visible;
        }
        /// <summary>
        /// Each of the three wrappers resolves its view index from the sender's Tag and calls the
        /// shared handler.
        /// </summary>
        public void comboBoxSearchBy_SelectedIndexChanged1(object sender, EventArgs e)
        {
            var index = (int)((sender as ComboBox).Parent.Parent as FilteringViewWithNextBooleanOperationSelection).Tag;
            comboBoxSearchBy_SelectedIndexChanged(_filterViews[index],index );
        }
        public void comboBoxSearchBy_SelectedIndexChanged2(object sender, EventArgs e)
        {
            var index = (int)((sender as ComboBox).Parent.Parent as FilteringViewWithNextBooleanOperationSelection).Tag;
            comboBoxSearchBy_SelectedIndexChanged(_filterViews[index],index);
        }
        public void comboBoxSearchBy_SelectedIndexChanged3(object sender, EventArgs e)
        {
            var index = (int)((sender as ComboBox).Parent.Parent as FilteringViewWithNextBooleanOperationSelection).Tag;
            comboBoxSearchBy_SelectedIndexChanged(_filterViews[index],index);
        }
        /// <summary>
        /// Handles a new search-by choice. It clears the text and message and unbinds the criteria
        /// list before binding the new filter's criteria. It then selects the criteria saved for
        /// this index, matched by GUID, or else the first one. Setting the criteria selection
        /// raises the criteria handler, which writes into config only when isLoaded is true.
        /// </summary>
        public void comboBoxSearchBy_SelectedIndexChanged(FilteringViewWithNextBooleanOperationSelection filterView,int index)
        {
            try
            {
                filterView.textBoxSearch.Text = "";
                filterView.labelCriteriaCheckMessage.Text = "";
                filterView.labelCriteriaCheckMessage.Visible = false;
                filterView.comboBoxFilterCriterias.DataSource = null;
                filterView.comboBoxFilterCriterias.DisplayMember = "Name";
                var filterBy = filterView.comboBoxSearchBy.SelectedItem as IFilterBy<Element, object>;

                if (filterBy != null)
                {
                    // A copy of the criteria list is bound, so views that share one list (for
                    // example, two string filters) do not share a selection through the form's
                    // BindingContext.
                    filterView.comboBoxFilterCriterias.DataSource = (filterBy != null) ? filterBy.Criterias.Select(x => x).ToList() : null;

                    if ((config.ElementsFilter?.Any() ?? false))
                    {
                        // A saved criteria is looked up only when config holds an entry at this
                        // index. With two saved filters and index 2, savedCriteria is null and the
                        // first criteria is selected.
                        ICriteriaComparer<object> savedCriteria = ((config.ElementsFilter?.Count > index)) ? filterBy?.Criterias?.Find(x => { return x.Guid == config.ElementsFilter?[index]?.FilterCriteriaGuid; }) : null;
                        if (savedCriteria != null)
                        {
                            filterView.comboBoxFilterCriterias.SelectedItem = savedCriteria;
                        }
                        else
                        {
                            filterView.comboBoxFilterCriterias.SelectedIndex = 0;
                        }
                    }
                    else
                    {
                        filterView.comboBoxFilterCriterias.SelectedIndex = 0;
                    }
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Resolves the view index from the Tag and calls the shared criteria handler.
        /// </summary>
        public void comboBoxSearchCriteria_SelectedIndexChanged1(object sender, EventArgs e)
        {
            var index = (int)((sender as ComboBox).Parent.Parent as FilteringViewWithNextBooleanOperationSelection).Tag;
            comboBoxSearchCriteria_SelectedIndexChanged(_filterViews[index], index );
        }
        public void comboBoxSearchCriteria_SelectedIndexChanged2(object sender, EventArgs e)
        {
            var index = (int)((sender as ComboBox).Parent.Parent as FilteringViewWithNextBooleanOperationSelection).Tag;
            comboBoxSearchCriteria_SelectedIndexChanged(_filterViews[index], index);
        }
        public void comboBoxSearchCriteria_SelectedIndexChanged3(object sender, EventArgs e)
        {
            var index = (int)((sender as ComboBox).Parent.Parent as FilteringViewWithNextBooleanOperationSelection).Tag;
            comboBoxSearchCriteria_SelectedIndexChanged(_filterViews[index], index );
        }
        /// <summary>
        /// Copies the selected filter and criteria into config.ElementsFilter[index], so it expects
        /// an entry at that index. Nothing happens before load or while no criteria is selected.
        /// </summary>
        public void comboBoxSearchCriteria_SelectedIndexChanged(FilteringViewWithNextBooleanOperationSelection filterView, int index)
        {
            if (isLoaded && filterView != null)
            {
                if (filterView.comboBoxFilterCriterias?.SelectedItem != null)
                {
                    if (filterView != null)
                    {
                        if (filterView.comboBoxFilterCriterias?.SelectedItem != null)
                        {
                            var filterBy = filterView.comboBoxSearchBy.SelectedItem as IFilterBy<Element, object>;
                            var criteria = filterView.comboBoxFilterCriterias.SelectedItem as ICriteriaComparer<object>;

                            // The box is enabled before the check so that moving from a criteria
                            // without a value back to one with a value restores input.
                            filterView.textBoxSearch.Enabled = true;
                            // Not-null, null, yes and no criteria take no typed value, so their
                            // text is cleared and the box disabled.
                            if (criteria.Guid == ParameterNotNullCriteriaComparer.ValueNotNullCriteriaComparerGUID || criteria.Guid == ParameterNullCriteriaComparer.ValueNullCriteriaComparerGUID || criteria.Guid == BooleanYes.BooleanYesGuid || criteria.Guid == BooleanNo.BooleanNoGuid)
                            {
                                filterView.textBoxSearch.Text = "";
                                filterView.textBoxSearch.Enabled = false;
                            }


                            // The provider, converters and comparer are stored next to the GUIDs
                            // so a filter can be evaluated without looking it up again. The typed
                            // criteria text is not stored here; CollectConfig reads it from the
                            // text box.
                            config.ElementsFilter[index].FilterByGuid = filterBy.Guid;
                            config.ElementsFilter[index].ValueProvider = filterBy.ValueProvider;
                            config.ElementsFilter[index].CriteriaValueConverterToApi = filterBy.CriteriaValueConverterToApi;
                            config.ElementsFilter[index].CriteriaValueConverterFromApi = filterBy.CriteriaValueConverterFromApi;
                            config.ElementsFilter[index].CriteriaComparer = criteria;
                            config.ElementsFilter[index].FilterCriteriaGuid = criteria.Guid;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only the first two views have a boolean-operation handler.
        /// </summary>
        public void comboBoxBooleanOperation_SelectedIndexChanged1(object sender, EventArgs e)
        {
            var index = (int)((sender as ComboBox).Parent.Parent as FilteringViewWithNextBooleanOperationSelection).Tag;

            comboBoxBooleanOperation_SelectedIndexChanged(_filterViews[index],index);
        }
        public void comboBoxBooleanOperation_SelectedIndexChanged2(object sender, EventArgs e)
        {
            var index = (int)((sender as ComboBox).Parent.Parent as FilteringViewWithNextBooleanOperationSelection).Tag;

            comboBoxBooleanOperation_SelectedIndexChanged(_filterViews[index],index);
        }
        /// <summary>
        /// Stores how filter index joins the next one. It runs only after load and only when a
        /// criteria is selected, and it casts SelectedValue to FilterBooleanOperation.
        /// </summary>
        public void comboBoxBooleanOperation_SelectedIndexChanged(FilteringViewWithNextBooleanOperationSelection filterView, int index)
        {
            if (isLoaded && filterView != null)
            {
                if (filterView.comboBoxFilterCriterias?.SelectedItem != null)
                {
                    if (filterView != null)
                    {
                        if (filterView.comboBoxFilterCriterias?.SelectedItem != null)
                        {
                            config.ElementsFilter[index].NextFilterJoinOperation = (FilterBooleanOperation)filterView.comboBoxBooleanOperation.SelectedValue;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Stores the inputs and fits the tab set to the config flags. This method only removes the
        /// marks and subnumbering tabs; it does not add them back.
        /// </summary>
        void Initalize(SMParameters @params, SMConfig config, bool globalMode, int elementCount)
        {
            this.@params = @params;
            this.config = config;
            this.globalMode = globalMode;
            this.elementCount = elementCount;

            if (!this.config.EnableEnums)
            {
                TabControl1.TabPages.Remove(TabPageMarks);
            }

            if (!this.config.EnableSubNumbering)
            {
                TabControl1.TabPages.Remove(TabPageSubNumbering);
            }
            // Only the descending button is set here; the radio pair puts the ascending button in
            // the opposite state.
            radioButtonDescending.Checked = config.DescendingSort;

            // Has an effect only when isLoaded is already true, as on a later LoadConfiguration.
            SetFilteringByConfig();
        }

        /// <summary>
        /// Builds one filter choice per existing parameter of a supported kind. Each choice holds a
        /// value provider, a value checker for typed text, converters and the criteria list for its
        /// storage type. The list is sorted, the empty choice is put first, and a copy is bound to
        /// each view.
        /// </summary>
        private void FillAvailableFilters()
        {
            // These shared defaults are what a filter keeps when no storage-specific case replaces
            // them: no checking, no conversion, and a single EmptyCriteriaComparer.
            var emptyValueChecker = new EmptyValueChecker();
            var doubleValueChecker = new DoubleValueChecker();
            var intValueChecker = new IntegerValueChecker();

            IValueGeterAndSetter<Element, object> emptyValueProvider = new EmptyValueProvider();

            List<ICriteriaComparer<object>> defaultCriteria = new List<ICriteriaComparer<object>>() { new EmptyCriteriaComparer() };
            List<ICriteriaComparer<object>> defaultCriteriaString = CriteriaProvider.GetAllStringCriteriaComparers();

            List<ICriteriaComparer<object>> defaultCriteriaDouble = CriteriaProvider.GetAllDoubleCriteriaComparers();
            List<ICriteriaComparer<object>> defaultCriteriaYesNo = CriteriaProvider.GetAllYesNoCriterias();


            IValueConverter<object, object> converterTo = new EmptyValueConverter();
            IValueConverter<object, object> converterFrom = new EmptyValueConverter();


            // get all parameters
            foreach (var param in @params)
            {
                // Parameters with Exists false are skipped; the rest qualify only with double or
                // string storage, or integer storage of type YesNo.
                if (param.Exists)
                {
                    if (param.StorageType == SMParameter.ParameterStorageType.Double || param.StorageType == SMParameter.ParameterStorageType.String || (param.StorageType == SMParameter.ParameterStorageType.Integer && param.DefinitionParameterType == ParameterType.YesNo))
                    {
                        //Create filter
                        var valueChecker = emptyValueChecker as IValueCheck<object>;
                        IValueConverter<object, object> localToApiConverter = converterTo;
                        IValueConverter<object, object> localFromApiConverter = converterFrom;
                        var valueProvider = emptyValueProvider;
                        var criterias = defaultCriteria;
                        var bip = BuiltInParameter.INVALID;
                        if (param.Type == SMParameter.ParameterType.BuildInParameter)
                        {
                            // Built-in parameters are named by InternalName, and Enum.Parse throws
                            // if that name is not a BuiltInParameter member.
                            bip = (BuiltInParameter)Enum.Parse(typeof(BuiltInParameter), param.InternalName);
                        }
                        switch (param.StorageType)
                        {
                            case SMParameter.ParameterStorageType.Double:

                                // A valid unit type gets a document- and unit-aware checker and
                                // converters. Otherwise the text is only checked as a double and
                                // passes through the empty converters unchanged.
                                if (MyUnit.IsValidUnitType(param.ParameterUnitType))
                                {
                                    valueChecker = new ApiValueChecker(_uiApp.ActiveUIDocument.Document, param.ParameterUnitType);
                                    localToApiConverter = new ToApiValueConverter(_uiApp.ActiveUIDocument.Document, param.ParameterUnitType);
                                    localFromApiConverter = new FromApiValueConverter(_uiApp.ActiveUIDocument.Document, param.ParameterUnitType);
                                }
                                else
                                {
                                    valueChecker = doubleValueChecker;
                                }
                           
                                valueProvider = new DoubleByParamValueProvider(GetParameterProvider(param, bip));
                                criterias = defaultCriteriaDouble;
                                break;
                            case SMParameter.ParameterStorageType.Integer:
                                // Yes/no parameters keep the empty value checker because their
                                // criteria take no typed value.
                                if (param.DefinitionParameterType == ParameterType.YesNo)
                                {
                                    valueProvider = new IntegerByParamValueProvider(GetParameterProvider(param, bip));
                                    criterias = defaultCriteriaYesNo;
                                }
                                else
                                {
                                    valueChecker = intValueChecker;
                                    valueProvider = new IntegerByParamValueProvider(GetParameterProvider(param, bip));
                                    criterias = defaultCriteriaDouble;
                                }
                                break;
                            case SMParameter.ParameterStorageType.String:
                                valueProvider = new StringByParamValueProvider(GetParameterProvider(param,bip));
                                criterias = defaultCriteriaString;
                                break;
                        }
                        // The parameter's FullGuid becomes the filter GUID, the key that saved
                        // FilterByGuid values are matched against.
                        AvailableFilters.Add(new ElementFilterBy
                        {
                            Name = param.DisplayName,
                            Guid = param.FullGuid,
                            Criterias = criterias,
                            ValueProvider = valueProvider,
                            CriteriaValueChecker = valueChecker,
                            CriteriaValueConverterToApi = localToApiConverter,
                            CriteriaValueConverterFromApi = localFromApiConverter,
                        });
                    }
                }
            }

            // A family-source built-in category parameter, if present, adds a string filter that
            // reads the category through the family-level provider.
            var catFamilyParam = @params.Find(x => x.Source == SMParameter.ParameterSource.Family && x.Type == SMParameter.ParameterType.BuildInParameter && x.InternalName == BuiltInParameter.ELEM_CATEGORY_PARAM.ToString());

            if (catFamilyParam != null)
            {
                AvailableFilters.Add(new ElementFilterBy
                {
                    Name = catFamilyParam.DisplayName,
                    Guid = catFamilyParam.FullGuid,
                    Criterias = defaultCriteriaString,
                    ValueProvider = new StringAsValueProviders(new ParameterByFamilyBuiltInProvider(BuiltInParameter.ELEM_CATEGORY_PARAM)),
                    CriteriaValueChecker = emptyValueChecker,
                    CriteriaValueConverterToApi = converterTo,
                    CriteriaValueConverterFromApi = converterFrom
                });
            }
            else if (InstanceElements)
            {
                var materialTypeParam = PredefinedParameters.ParameterStructuralMaterialType;
                if (materialTypeParam != null)
                {
                    AvailableFilters.Add(new ElementFilterBy
                    {
                        Name = Mui.Localization.GetString("SortMark_ParameterPrefix_Family", "Family") + ": " + LabelUtils.GetLabelFor(BuiltInParameter.ELEM_CATEGORY_PARAM),
                        Guid = materialTypeParam.FullGuid,
                        Criterias = defaultCriteriaString,
                        ValueProvider = new FamilyInstanceStructuralMaterialTypeValueProvider(),
                        CriteriaValueChecker = emptyValueChecker,
                        CriteriaValueConverterToApi = converterTo,
                        CriteriaValueConverterFromApi = converterFrom


                    });
                }
            }
            // Sorted by Name with AlphanumComparatorFast before the empty choice is added.
            AvailableFilters = AvailableFilters?.OrderBy(x => x.Name, new AlphanumComparatorFast<string>(false)).ToList();

            // Inserted after sorting so the empty choice is always item 0, the fallback that
            // SetFilteringByConfig picks when a saved GUID is not found.
            AvailableFilters.Insert(0, new EmptyFilterBy());
            // DisplayMember is set before DataSource, and each view gets its own copy of the list
            // for the same BindingContext reason as the criteria lists.
            simpleFilteringView1.comboBoxSearchBy.DisplayMember = "Name";
            simpleFilteringView1.comboBoxSearchBy.DataSource = AvailableFilters.Select(x => x).ToList();

            simpleFilteringView2.comboBoxSearchBy.DisplayMember = "Name";
            simpleFilteringView2.comboBoxSearchBy.DataSource = AvailableFilters.Select(x => x).ToList();

            simpleFilteringView3.comboBoxSearchBy.DisplayMember = "Name";
            simpleFilteringView3.comboBoxSearchBy.DataSource = AvailableFilters.Select(x => x).ToList();


            // Only the first two views get join operations; the third view's combo stays empty, so
            // restoration skips it.
            MeldaBex.Revit.Extentions.Common.Enums.EnumHelper.SetDataSourceForCombobox(simpleFilteringView1.comboBoxBooleanOperation, typeof(FilterBooleanOperation));
            MeldaBex.Revit.Extentions.Common.Enums.EnumHelper.SetDataSourceForCombobox(simpleFilteringView2.comboBoxBooleanOperation, typeof(FilterBooleanOperation));

        }
        /// <summary>
        /// Chooses how to read a parameter from an element. A built-in parameter uses the type
        /// provider only when Source is exactly Type. A custom parameter uses the type name
        /// provider for Type and TypeShared, and the instance name provider otherwise. The shared
        /// flag is true only for TypeShared or InstanceShared; for example, a custom TypeShared
        /// parameter gives the type name provider with shared set to true.
        /// </summary>
        private static IValueProvider<Element, Parameter> GetParameterProvider(SMParameter smParam, BuiltInParameter bip)
        {
            IValueProvider<Element, Parameter> parameter = new EmptyParameterProvider();
            if (bip != BuiltInParameter.INVALID)
            {
                if (smParam.Source == SMParameter.ParameterSource.Type)
                {
                    parameter = new ParameterByTypeBuiltInProvider(bip);
                }
                else
                {
                    parameter = new ParameterByBuiltInProvider(bip);
                }
            }
            else // custom parameters
            {
                if (smParam.Source == SMParameter.ParameterSource.Type || smParam.Source == SMParameter.ParameterSource.TypeShared)
                {
                    parameter = new ParameterByTypeParameterNameProviderAndSharedOrNot(smParam.InternalName,(smParam.Source == SMParameter.ParameterSource.TypeShared));
                }
                else
                {
                    parameter = new ParameterByParameterNameProviderAndSharedOrNot(smParam.InternalName, (smParam.Source == SMParameter.ParameterSource.InstanceShared));
                }

            }
            return parameter;
        }

        /// <summary>
        /// Puts the saved filters back into the views. It runs only after load and only when config
        /// has filters, and entry i goes to view i. Entries past the third fail on _filterViews[i]
        /// inside the try and end the restore.
        /// </summary>
        private void SetFilteringByConfig()
        {
            if (isLoaded)
            {
                // A null config makes the expression null, which ?? turns into false.
                if (!config?.ElementsFilter.IsNullOrEmptyIList() ?? false)
                {

                    if (!AvailableFilters.IsNullOrEmptyIList())
                    {
                        // The first pass refreshes each saved filter's converters from the
                        // matching available filter. If no filter matches, the converters come
                        // from the view's first item, the empty choice.
                        for (int i = 0; i < config.ElementsFilter.Count; i++)
                        {
                            var filter = AvailableFilters?.Find(x => { return x.Guid == config.ElementsFilter[i].FilterByGuid; }) ?? _filterViews[i].comboBoxSearchBy.Items[0]as IFilterBy<Element,object>;
                            config.ElementsFilter[i].CriteriaValueConverterFromApi = filter.CriteriaValueConverterFromApi;
                            config.ElementsFilter[i].CriteriaValueConverterToApi = filter.CriteriaValueConverterToApi;
                        }
                    }
                    try
                    {
                        for (int i = 0; i < config.ElementsFilter.Count; i++)
                        {
                            // Selecting the search-by item rebinds the criteria list and picks a
                            // criteria. isLoaded is false during that step so the criteria handler
                            // does not write an interim pick into config.
                            isLoaded = false;
                            if (!_filterViews[i].comboBoxSearchBy.Items.IsNullOrEmptyIList())
                            {
                                _filterViews[i].comboBoxSearchBy.SelectedItem = AvailableFilters?.Find(x => { return x.Guid == config.ElementsFilter[i].FilterByGuid; }) ?? _filterViews[i].comboBoxSearchBy.Items[0];
                            }
                            // Back on before the real criteria is chosen, so the restored choice
                            // is written into config.ElementsFilter[i].
                            isLoaded = true;
                            if (!_filterViews[i].comboBoxFilterCriterias.Items.IsNullOrEmptyIList())
                            {
                                // Selects the saved criteria by GUID within the selected filter's
                                // list, else the first criteria.
                                _filterViews[i].comboBoxFilterCriterias.SelectedItem = (_filterViews[i].comboBoxSearchBy.SelectedItem as IFilterBy<Element, object>)?.Criterias?.Find(x => { return x.Guid == config.ElementsFilter[i].FilterCriteriaGuid; }) ?? _filterViews[i].comboBoxFilterCriterias.Items[0];
                            }
                            var selectedCriteria = _filterViews[i].comboBoxFilterCriterias.SelectedItem as ICriteriaComparer<object>;
                            if (selectedCriteria?.Guid == ParameterNotNullCriteriaComparer.ValueNotNullCriteriaComparerGUID || selectedCriteria?.Guid == ParameterNullCriteriaComparer.ValueNullCriteriaComparerGUID || selectedCriteria?.Guid == BooleanYes.BooleanYesGuid || selectedCriteria?.Guid == BooleanNo.BooleanNoGuid)
                            {
                                _filterViews[i].textBoxSearch.Text = "";
                                _filterViews[i].textBoxSearch.Enabled = false;
                            }
                            else
                            {
                                // Saved text is restored only when its filter still exists;
                                // otherwise the box is blanked. Setting Text runs validation
                                // through TextChanged.
                                _filterViews[i].textBoxSearch.Text = AvailableFilters?.Any(x => { return x.Guid == config.ElementsFilter[i].FilterByGuid; }) ?? false ? config.ElementsFilter[i].Criteria : "";
                            }


                            if (!_filterViews[i].comboBoxBooleanOperation.Items.IsNullOrEmptyIList())
                            {
                                // A missing join operation falls back to And. The third view has
                                // no items, so this is skipped for it.
                                _filterViews[i].comboBoxBooleanOperation.SelectedValue = config?.ElementsFilter[i]?.NextFilterJoinOperation ?? FilterBooleanOperation.And;
                            }

                        }
                    }
                    catch
                    {

                    }

                }

            }



        }
        /// <summary>
        /// Localizes the texts, fills the controls from config, and places the form. Filters are
        /// built only now because they need _uiApp and InstanceElements, which the owner sets after
        /// construction. isLoaded stays false while the search-by combos are bound so the resulting
        /// criteria changes do not overwrite config. It is raised again before
        /// SetFilteringByConfig.
        /// </summary>
        void FormSortAndMark_Load(object sender, EventArgs e)
        {
            SetMultiLanguage();

            OnLoad();
            if (this.SetFormLocationByMouse)
            {
                MyGUI.SetFormLocationByMouse(this);
            }
            else
            {
                MeldaBex.Revit.Extentions.Common.FormSettings.FormSettingsManagerSortMarkBID.LoadFormData(this);
            }
            isLoaded = false;
            FillAvailableFilters();
            isLoaded = true;
            SetFilteringByConfig();

        }
        /// <summary>
        /// Pushes config into every non-filter control. It is called on load, after
        /// LoadConfiguration, and after a parameter is picked, and ends with isLoaded set to true.
        /// </summary>
        void OnLoad()
        {
            LabelSortMarkCategory.Text = config.CategoryName;
            LabelSortMarkParameter.Text = config.ConfigurationParameter.InternalName;
            // For example, globalMode false with elementCount 12 shows "12"; true shows the
            // localized "all" text.
            LabelSortMarkElements.Text = globalMode ? Mui.Localization.GetString("FormSortMark_LabelSortMarkElements_All") : elementCount.ToString();

            SmParameterCollectorGroupBy.AllParameters = config.AvailableParametersForGroupBy(@params);
            SmParameterCollectorGroupBy.SelectedParameters = config.ParamsGroupBy;

            SmParameterCollectorNumberBy.AllParameters = config.AvailableParametersForNumberBy(@params);
            SmParameterCollectorNumberBy.SelectedParameters = config.ParamsNumberBy;

            // Subnumbering offers the same parameter set as numbering.
            SmParameterCollectorSubNumberBy.AllParameters = config.AvailableParametersForNumberBy(@params);
            SmParameterCollectorSubNumberBy.SelectedParameters = config.ParamsSubNumberBy;

            // HaveToleration is set before the sort parameters are assigned, and SetTolerationText
            // takes the collector by ref.
            SmParameterCollectorSortBy.HaveToleration = true;
            SmParameterCollectorSortBy.AllParameters = config.AvailableParametersForSortBy(@params);
            SmParameterCollectorSortBy.SelectedParameters = config.ParamsSortBy;
            config.SetTolerationText(ref SmParameterCollectorSortBy);

            SmEnumsConfiguratorMarks.Params = config.GetBuildInParameters();
            SmEnumsConfiguratorMarks.Enums = config.Enums;

            SmMarkConfiguratorSortMark.Mark = config.Mark;
            SmMarkConfiguratorSortMark.Parameter = config.PredefinedParameters.ParameterSortMark;

            // The title is rebuilt after the sort mark parameter is assigned because it shows that
            // parameter's name.
            SetFormName();
            SmMarkConfiguratorSortMark.AllParameters = config.AvailableParametersForMark(@params, false);

            CheckBoxDoNotNumberTheOnlyItemInGroup.Checked = config.DoNotNumberTheOnlyItemInGroup;
            CheckBoxDoNotSubNumberTheOnlyItemInGroup.Checked = config.DoNotSubNumberTheOnlyItemInGroup;
            // Run after the group, number, subnumber and sort selections are assigned so the
            // used-parameter list reflects them.
            RefreshSMParameters();
            CheckBoxNonCompact.Checked = config.NonCompactSorting;
            checkBoxUseProjectUnitRounding.Checked = config.UseProjectUnitRounding;

            // Called explicitly because CheckedChanged does not fire when the checkbox already has
            // the config value.
            RefreshNonCompact();
            checkBoxExcludeVoids.Checked = config.ExcludeVoidElements;

            isLoaded = true;
        }

        /// <summary>
        /// Raises SetDefaultConfiguration and then saves form data, whatever the dialog result.
        /// </summary>
        void FormSortAndMark_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (SetDefaultConfiguration != null)
            {
                SetDefaultConfiguration(sender, e);
            }
            //Save form config
            MeldaBex.Revit.Extentions.Common.FormSettings.FormSettingsManagerSortMarkBID.SaveFormData(this);
        }
        /// <summary>
        /// Recomputes the parameters in use from config; each parameter collector calls this after
        /// its selection changes.
        /// </summary>
        public void RefreshSMParameters()
        {
            SmMarkConfiguratorSortMark.UsedParameters = config.AvailableParametersForMark(@params, true);
        }
        /// <summary>
        /// Non-compact numbering disables the grouping, numbering, subnumbering, sorting and marks
        /// editors and the two single-item checkboxes. Filtering, the sort mark editor and the
        /// remaining options stay usable. It reads config, so config must be updated first.
        /// </summary>
        void RefreshNonCompact()
        {
            SmParameterCollectorGroupBy.Enabled = !config.NonCompactSorting;
            SmParameterCollectorNumberBy.Enabled = !config.NonCompactSorting;
            SmParameterCollectorSubNumberBy.Enabled = !config.NonCompactSorting;
            SmParameterCollectorSortBy.Enabled = !config.NonCompactSorting;
            SmEnumsConfiguratorMarks.Enabled = !config.NonCompactSorting;
            CheckBoxDoNotNumberTheOnlyItemInGroup.Enabled = !config.NonCompactSorting;
            CheckBoxDoNotSubNumberTheOnlyItemInGroup.Enabled = !config.NonCompactSorting;
        }

        /// <summary>
        /// The result is set and filters are collected before SaveConfiguration is raised, so the
        /// listener sees the final config.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            CollectConfig();
            if (SaveConfiguration != null)
            {
                SaveConfiguration(sender, e);
            }
            Close();
        }
        /// <summary>
        /// Builds three new filters in view order. config.ElementsFilter must be null or hold at
        /// least three entries because slots 0 to 2 are read.
        /// </summary>
        public List<SMFilter> GetCurrentFilterConfigFromUI()
        {
            return new List<SMFilter>() { GetCurrentFilterConfigFromUI(simpleFilteringView1, config.ElementsFilter?[0]), GetCurrentFilterConfigFromUI(simpleFilteringView2, config.ElementsFilter?[1]), GetCurrentFilterConfigFromUI(simpleFilteringView3, config.ElementsFilter?[2]) };
        }
        /// <summary>
        /// Builds a fresh SMFilter from the view's current state. It expects a selected search-by
        /// item because its members are read without a null check. The criteria GUID is "" when no
        /// criteria is selected, and the text is taken as shown, so disabled criteria give "". The
        /// join operation keeps its default when the combo has no value, as on the third view.
        /// </summary>
        public SMFilter GetCurrentFilterConfigFromUI(FilteringViewWithNextBooleanOperationSelection simpleFilteringView, SMFilter filter)
        {
                var filterBy = simpleFilteringView.comboBoxSearchBy.SelectedItem as IFilterBy<Element, object>;
                var criteria = simpleFilteringView.comboBoxFilterCriterias.SelectedItem as ICriteriaComparer<object>;
                SMFilter smFilter = new SMFilter();
                smFilter.CriteriaValueConverterToApi = filterBy.CriteriaValueConverterToApi;
                smFilter.CriteriaValueConverterFromApi = filterBy.CriteriaValueConverterFromApi;
                smFilter.FilterByGuid = filterBy.Guid;
                smFilter.ValueProvider = filterBy.ValueProvider;
                smFilter.CriteriaComparer = criteria;
                smFilter.FilterCriteriaGuid = smFilter?.CriteriaComparer?.Guid??"";
                smFilter.Criteria =simpleFilteringView?.textBoxSearch.Text;
                if (simpleFilteringView.comboBoxBooleanOperation?.SelectedValue != null)
                {
                    smFilter.NextFilterJoinOperation = (FilterBooleanOperation)simpleFilteringView.comboBoxBooleanOperation?.SelectedValue;
                }
                return smFilter;
        }

        /// <summary>
        /// Config is not collected here, but the checkbox, radio and filter handlers have already
        /// written their edits into config; Cancel leaves them there.
        /// </summary>
        private void Cancel_Button_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Each collector change refreshes the used-parameter list shown by the sort mark editor.
        /// </summary>
        void SMParameterCollectorNumberBy_ParametersChanged()
        {
            RefreshSMParameters();
        }

        void SmParameterCollectorGroupBy_ParametersChanged()
        {
            RefreshSMParameters();
        }

        void SmParameterCollectorSubNumberBy_ParametersChanged()
        {
            RefreshSMParameters();
        }

        void SmParameterCollectorSortBy_ParametersChanged()
        {
            RefreshSMParameters();
        }


        /// <summary>
        /// Replaces designer texts with localized strings. Controls not set here, such as the
        /// filtering description, Back, Select by Filtering and the last two checkboxes, keep their
        /// designer text.
        /// </summary>
        void SetMultiLanguage()
        {
            // Set multi-language texts
            SetFormName();
            LabelCategory.Text = Mui.Localization.GetString("FormSortMark_LabelCategory");
            LabelParameter.Text = Mui.Localization.GetString("FormSortMark_LabelParameter");
            LabelElements.Text = Mui.Localization.GetString("FormSortMark_LabelElements");
            TabPageGrouping.Text = Mui.Localization.GetString("FormSortMark_TabPageGrouping");
            TabPageFiltering.Text = Mui.Localization.GetString("FormSortMark_TabPageFiltering");

            TabPageNumbering.Text = Mui.Localization.GetString("FormSortMark_TabPageNumbering");
            TabPageSubNumbering.Text = Mui.Localization.GetString("FormSortMark_TabPageSubNumbering");
            TabPageSorting.Text = Mui.Localization.GetString("FormSortMark_TabPageSorting");
            TabPageMarks.Text = Mui.Localization.GetString("FormSortMark_TabPageMarks");
            TabPageSortMark.Text = Mui.Localization.GetString("FormSortMark_TabPageSortMark");

            GroupBoxGrouping.Text = Mui.Localization.GetString("FormSortMark_GroupBoxGrouping");
            GroupBoxFiltering.Text = Mui.Localization.GetString("FormSortMark_GroupBoxFiltering");
            GroupBoxNumbering.Text = Mui.Localization.GetString("FormSortMark_GroupBoxNumbering");
            GroupBoxSubNumbering.Text = Mui.Localization.GetString("FormSortMark_GroupBoxSubNumbering");
            GroupBoxSorting.Text = Mui.Localization.GetString("FormSortMark_GroupBoxSorting");
            GroupBoxMarks.Text = Mui.Localization.GetString("FormSortMark_GroupBoxMarks");
            GroupBoxSortMark.Text = Mui.Localization.GetString("FormSortMark_GroupBoxSortMark");

            LabelDescGrouping.Text = Mui.Localization.GetString("FormSortMark_LabelDescGrouping");
            LabelDescNumbering.Text = Mui.Localization.GetString("FormSortMark_LabelDescNumbering");
            LabelDescSubNumbering.Text = Mui.Localization.GetString("FormSortMark_LabelDescSubNumbering");
            LabelDescSorting.Text = Mui.Localization.GetString("FormSortMark_LabelDescSorting");
            LabelDescMarks.Text = Mui.Localization.GetString("FormSortMark_LabelDescMarks");
            LabelDescSortMark.Text = Mui.Localization.GetString("FormSortMark_LabelDescSortMark");

            ButtonOK.Text = Mui.Localization.GetString("buttonOK");
            ButtonCancel.Text = Mui.Localization.GetString("buttonCancel");
            CheckBoxNonCompact.Text = Mui.Localization.GetString("FormSortMark_checkBoxNonCompact");
            CheckBoxDoNotNumberTheOnlyItemInGroup.Text = Mui.Localization.GetString("FormSortMark_CheckBoxDoNotNumberTheOnlyItemInGroup");
            CheckBoxDoNotSubNumberTheOnlyItemInGroup.Text = Mui.Localization.GetString("FormSortMark_CheckBoxDoNotSubNumberTheOnlyItemInGroup");
        }
        /// <summary>
        /// Builds the title as the localized name plus " - " and the category. If config is null
        /// the concatenation throws and only the name is used. A parameter suffix is added when a
        /// real name is set; "(Result parameter name)" counts as unset. Both branches print the
        /// sort mark parameter's name, but the first is chosen by checking ConfigurationParameter.
        /// </summary>
        void SetFormName()
        {
            try
            {
                this.Text = Mui.Localization.GetString("FormSortMark") + " - " + config.CategoryName;
            }
            catch
            {
                this.Text = Mui.Localization.GetString("FormSortMark");
            }

            if (config != null && config.ConfigurationParameter != null && !string.IsNullOrWhiteSpace(config.ConfigurationParameter.InternalName) && config.ConfigurationParameter.InternalName != "(Result parameter name)")
            {
                this.Text += " - " + Mui.Localization.GetString("labelParameter") + ": \"" + config.PredefinedParameters.ParameterSortMark.InternalName + "\"";
            }
            else if (config != null && config.PredefinedParameters.ParameterSortMark != null && !string.IsNullOrWhiteSpace(config.PredefinedParameters.ParameterSortMark.InternalName) && config.PredefinedParameters.ParameterSortMark.InternalName != "(Result parameter name)")
            {
                this.Text += " - " + Mui.Localization.GetString("labelParameter") + ": \"" + config.PredefinedParameters.ParameterSortMark.InternalName + "\"";
            }

        }

        /// <summary>
        /// Writes straight into config; no collection step is needed for this option.
        /// </summary>
        private void CheckBoxDoNotNumberTheOnlyItemInGroup_CheckedChanged(object sender, EventArgs e)
        {
            config.DoNotNumberTheOnlyItemInGroup = CheckBoxDoNotNumberTheOnlyItemInGroup.Checked;
        }

        private void CheckBoxDoNotSubNumberTheOnlyItemInGroup_CheckedChanged(object sender, EventArgs e)
        {
            config.DoNotSubNumberTheOnlyItemInGroup = CheckBoxDoNotSubNumberTheOnlyItemInGroup.Checked;

        }

        /// <summary>
        /// Config is updated before RefreshNonCompact, which reads config rather than the checkbox.
        /// </summary>
        private void CheckBoxNonCompact_CheckedChanged(object sender, EventArgs e)
        {
            config.NonCompactSorting = CheckBoxNonCompact.Checked;

            RefreshNonCompact();
        }
        private void CheckBoxUseProjectUnitRounding_CheckedChanged(object sender, EventArgs e)
        {
            config.UseProjectUnitRounding = checkBoxUseProjectUnitRounding.Checked;
        }
        /// <summary>
        /// Handles F1 through the form's HelpRequested event.
        /// </summary>
        public void OpenHelp(object sender, HelpEventArgs hlpevent)
        {
            MeldaBex.Utilities.AppDomainUtils.ConfigAppDomain.ShowHelp();
        }

        /// <summary>
        /// One handler covers both buttons: the pair always toggles together, so descending Checked
        /// false means ascending.
        /// </summary>
        private void radioButtonDescending_CheckedChanged(object sender, EventArgs e)
        {
            config.DescendingSort = radioButtonDescending.Checked;
        }

        /// <summary>
        /// Opens the text-parameter picker for the constructor's category, so _category must not be
        /// null. A blank result leaves everything unchanged. A chosen name goes into both the
        /// configuration parameter and the sort mark parameter, and OnLoad refreshes labels and
        /// title.
        /// </summary>
        private void LabelSortMarkParameter_Click(object sender, EventArgs e)
        {
            // Manually assign label setting parameter
            string WindowName = Mui.Localization.GetString("messageSelectParameterToEnterCalculatedValueIn");
            string Message = string.Format(Mui.Localization.GetString("labelSelectedCategory"), _category.Name);
            string settingParameterName = InstaceTextParametersGetter.GetTextParameter(_uiApp.ActiveUIDocument.Document, _category, "SortMark", WindowName, 400, 0, Message);


            if (!string.IsNullOrWhiteSpace(settingParameterName))
            {
                config.ConfigurationParameter.InternalName = settingParameterName;
                config.PredefinedParameters.ParameterSortMark.InternalName = settingParameterName;
                OnLoad();
            }
        }

        /// <summary>
        /// Uses the same picker, but a chosen name is passed to ReloadConfigurations, which must be
        /// set. OnLoad then refreshes from whatever config is current after the delegate returns.
        /// </summary>
        private void buttonBack_Click(object sender, EventArgs e)
        {
            string windowName = Mui.Localization.GetString("messageSelectParameterToEnterCalculatedValueIn");
            var message = string.Format(Mui.Localization.GetString("labelSelectedCategory"), _category.Name);
            string parameterName = InstaceTextParametersGetter.GetTextParameter(_uiApp.ActiveUIDocument.Document, _category, "SortMark", windowName, 400, 0, message);


            if (!string.IsNullOrWhiteSpace(parameterName))
            {


                ReloadConfigurations(parameterName);
                OnLoad();
            }
        }

        /// <summary>
        /// Supplied by the owner; receives the parameter name picked through Back.
        /// </summary>
        public Action<string> ReloadConfigurations { get; set; }
        /// <summary>
        /// Must be set before Load; it enables the structural material type fallback filter in
        /// FillAvailableFilters.
        /// </summary>
        public bool InstanceElements { get; set; }


        /// <summary>
        /// Same path as OK but with DialogResult.Yes, so the caller can tell the two apart. This
        /// button is not disabled by invalid filter text.
        /// </summary>
        private void buttonSelectFiltered_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Yes;

            CollectConfig();
            if (SaveConfiguration != null)
            {
                SaveConfiguration(sender, e);
            }
            Close();
        }

        /// <summary>
        /// Copies only the filters and the void exclusion, since the other options are written
        /// live. The new list replaces ElementsFilter, including the entries the criteria handlers
        /// were updating.
        /// </summary>
        private void CollectConfig()
        {
            if (config != null)
            {

                config.ElementsFilter = GetCurrentFilterConfigFromUI();
                config.ExcludeVoidElements = checkBoxExcludeVoids.Checked;
            }
        }
    }
}
