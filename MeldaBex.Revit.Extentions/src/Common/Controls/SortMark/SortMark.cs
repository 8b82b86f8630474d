/*
 * Runs the sort-mark dialog for one category and then either numbers the chosen elements or
 * selects them. It collects the category's non-type elements, builds an SMConfig from the
 * parameters found on them and copies the needed saved configuration files into a destination
 * folder. It then shows FormSortMark, with a presenter linking the form to a configuration
 * repository over that folder. The dialog result decides what happens next: Yes filters and
 * selects the elements, OK filters them and passes them to SMNumbering.SortMarkElements, and any
 * other result cancels. The sortElements argument is passed by ref, so its filtering happens in
 * the caller's own list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Linq;
using MeldaBex.Global;
using MeldaBex.Revit.Extentions.Common.Controls.SortMark.MultiConfig;
using Microsoft.VisualBasic;
using MeldaBex.Revit.Extentions.Utilities;
using MeldaBex.ElementUtils;
using MeldaBex.Revit.Extentions.Common.Controls.SortMark.Config;
using MeldaBex.Repository.Data.Factory.Interfaces;
using MeldaBex.CommonControls.Filtering.Implementations;
using MeldaBex.CommonControls.Model;
using MeldaBex.CommonControls.Filtering.Implementations.Filters.ElementFilters;
using MeldaBex.CommonControls.Filtering.Interfaces;
using MeldaBex.CommonControls.Filtering.Implementations.Filters.ParameterFilters;
using MeldaBex.CommonControls.ValueConverter.Implementations;
using MeldaBex.CommonControls.Filtering.Implementations.CriteriaComparers;
using MeldaBex.CommonControls.ValueProviders.Implementations;
using MeldaBex.Revit.Extentions.Common.Controls.SortMark.Forms;
using MeldaBex.Revit.Extentions.Common.Controls.SortMark.Controllers;
using MeldaBex.Revit.Extentions.Common.Controls.SortMark;
using MeldaBex.Utilities;




namespace MeldaBex.Revit.Extentions.Common.Controls.SortMark
{
    public class SortMark
    {
        /// <summary>
        /// Shorter overload for callers that do not need the sorted output; it passes fromConfig on
        /// as fromConfigParam and drops the out list.
        /// </summary>
        public static FormExitCodes Sort(UIApplication uiApp, Category category, String parameterName,
            ref List<Element> sortElements,
            String defaultConfigurationPath, String activeConfigurationPath,
            Boolean setFormLocationByMouse = false, Boolean setSortByLines = true,
            Boolean fromConfig = false)
        {
            List<Element> sortedElements = null;
            return SortMark.Sort(uiApp, category, parameterName,
                ref sortElements, out sortedElements,
                defaultConfigurationPath, activeConfigurationPath,
                setFormLocationByMouse, setSortByLines, fromConfig);
        }

        public static FormExitCodes Sort(UIApplication uiApp, Category category, String parameterName,
            ref List<Element> sortElements, out List<Element> sortedElements,
            String defaultConfigurationPath, String activeConfigurationPath,
            Boolean setFormLocationByMouse = false, Boolean setSortByLines = true,
            Boolean fromConfigParam = false)
        {


            // When the run is driven by a configuration, the caller's parameter name is cleared,
            // so SMConfig and the repository receive an empty name.
            if (fromConfigParam)
                parameterName = String.Empty;



            // Set before any early return, so on every cancel path the caller gets an empty list
            // and not null.
            sortedElements = new List<Element>();


            // collecting elements
            List<Element> elements = SortMarkCommon.GetElementsByCategory(uiApp.ActiveUIDocument.Document,
                category);



            // With no instances in the category, the user gets a message and the method returns
            // CANCEL before any configuration is built.
            if (elements.Count == 0)
            {
                Interaction.MsgBox("Elements not found.", MsgBoxStyle.OkOnly);
                return FormExitCodes.CANCEL;
            }

            BuiltInCategory builtInCategory = CategoryUtils.GetBuiltInCategory(category);


            // smconfig - object of all saving configurations
            // included all sm parameters, filters, properties
            SMConfig smconfig = new SMConfig(category, parameterName);

            // category subnumbers
            if (category.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralFraming
                    || category.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralColumns)
            {
                // Structural framing and structural columns are the only categories with
                // sub-numbering and enums switched on; both flags are later copied onto the form.
                smconfig.EnableSubNumbering = true;
                smconfig.EnableEnums = true;
            }
            else
            {
                smconfig.EnableSubNumbering = false;
                smconfig.EnableEnums = false;
            }

            // Collecting Instance parameters
            SMParameters smparams = SMParameterAnalizer.CollectParameters(smconfig, elements);

            // adding sortmarkcode parameters when sorting by lines
            smconfig.SetSortByLines(setSortByLines);


            // removing config's unavailable parameters
            smconfig.FixAndRemoveNonAvailableParams(smparams);

            // sort mark parameter doesn't exist
            if (!smconfig.PredefinedParameters.ParameterSortMark.Exists)
            {
                // This check comes after FixAndRemoveNonAvailableParams has matched the config
                // against the collected parameters. A sort mark parameter missing from the
                // instances therefore stops the run here.
                Interaction.MsgBox("SortMark parameter '" + smconfig.PredefinedParameters.ParameterSortMark.InternalName + "' does not exists!", MsgBoxStyle.OkOnly);
                return FormExitCodes.CANCEL;
            }




            // if elements are still not selected
            // select full (not filtered) collection of instances of category
            if (sortElements == null)
                sortElements = elements;
                


            // set document for filtering
            smconfig.SetData(uiApp);
            // The third argument tells the form whether the working set is the whole category. For
            // example, 40 of 40 elements gives true, while a preselection of 12 of 40 gives false
            // with a count of 12.
            FormSortMark mainForm = new FormSortMark(smparams, ref smconfig,
                sortElements.Count == elements.Count,
                sortElements.Count,
                category);

            mainForm.SetFormLocationByMouse = setFormLocationByMouse;
            mainForm._uiApp = uiApp;
            mainForm.EnableSubNumbering = smconfig.EnableSubNumbering;
            mainForm.EnableEnums = smconfig.EnableEnums;
            mainForm.PredefinedParameters = smconfig.PredefinedParameters;
            mainForm.setSortByLines = setSortByLines;

            // True as soon as at least one collected element is a FamilyInstance.
            mainForm.InstanceElements = elements.Any(x => x is FamilyInstance);


            // saved configuration 
            SMConfigFilesPreloader smfileLoader = new SMConfigFilesPreloader(defaultConfigurationPath 
                                                                        , MeldaBex.Utilities.AppDomainUtils.ApplicationData.GetApplicationDataAndToolFolder());
            // Stays true when activeConfigurationPath is not an existing directory, so the loader
            // keeps its own default destination.
            bool sourceEqualsDestination = true;
            if (InputOutputUtilities.DirectoryExists(activeConfigurationPath))
            {
                // Both paths are lowercased before comparing, so the same folder written with
                // different casing counts as equal; the destination is then switched to the active
                // path.
                sourceEqualsDestination = activeConfigurationPath?.ToLower() == smfileLoader.DestinationDirectory?.ToLower();
                smfileLoader.DestinationDirectory = activeConfigurationPath;
            }
            // Files for this built-in category must be in the destination folder before the
            // repository below reads from that folder.
            smfileLoader.LoadNeededFilesToDestination(builtInCategory, sourceEqualsDestination);
            SMConfigRepository configRepo = new SMConfigRepository(smfileLoader.DestinationDirectory
                                                                   , category
                                                                   , parameterName
                                                                   , fromConfigParam
                                                                   , false);


            // Only constructed here; the presenter links the form and the repository while the
            // dialog is open.
            SMMultiConfigPresenter presenter = new SMMultiConfigPresenter(mainForm, configRepo);


            // Modal call; it blocks until the form closes, and the branches below then read
            // DialogResult.
            mainForm.ShowDialog();


            // Button - Select - Selected sorted elements were changed -
            // select elements in new sorted order and regenerate configuration
            if (mainForm.DialogResult == System.Windows.Forms.DialogResult.Yes)
            {

                // The configuration picked in the form replaces the local one before the form is
                // disposed, so the filter is built from the user's choice.
                smconfig = mainForm.SelectedConfiguration.Item;
                mainForm.Dispose();
                MeldaBex.Revit.Extentions.Utilities.ProgressUtilities.Show(Ac.Mui.Localization.GetString("messgeUpdatingProject"));


                ICompositionFilter<Element> multiFilterForSelect = ConstructCompositionFilter(smconfig.ElementsFilter, smconfig.ExcludeVoidElements);
                // Elements are removed in place, so the caller's ref list shrinks to those that
                // match the filter.
                sortElements.RemoveAll(x => !multiFilterForSelect.Belongs(x));

                SelectionUtils.SelectElements(uiApp.ActiveUIDocument, sortElements, true);




                // Hides the progress shown at the start of this branch.
                Ac.Gui.Forms.Progress.Hide();

                // No numbering happens on this path, so sortedElements stays empty.
                return FormExitCodes.CONFIG_GENERATED;

            }
            // Button - OK - numbering and config generating
            else if (mainForm.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                smconfig = mainForm.SelectedConfiguration.Item;
                mainForm.Close();
                mainForm.Dispose();
                // SetData runs again because the selected configuration replaced the object that
                // received it before the dialog.
                smconfig.SetData(uiApp);

                ProgressUtilities.Show(Ac.Mui.Localization.GetString("messgeUpdatingProject"));

                // filter of elements (by custom parameters)
                ICompositionFilter<Element> multiFilter = ConstructCompositionFilter(smconfig.ElementsFilter, smconfig.ExcludeVoidElements);
                
                // Only elements that pass the filter are numbered; SortMarkElements fills
                // sortedElements.
                sortElements.RemoveAll(x => !multiFilter.Belongs(x));
                SMNumbering.SortMarkElements(sortElements, smconfig, out sortedElements);

                Ac.Gui.Forms.Progress.Hide();
                return FormExitCodes.OK;
            }

            // Any other result, such as Cancel or closing the window, disposes the form and
            // returns CANCEL.
            mainForm.Dispose();
            return FormExitCodes.CANCEL;
        }



        // composite filter by custom elements parameters
        private static ICompositionFilter<Element> ConstructCompositionFilter(List<SMFilter> elementsFilter, bool excludeVoidElements)
        {
            IFactory<ICompositionFilter<Element>, FilterBooleanOperation> filterFactory
                = new CompositionElementFilterFactory();
            // Starts as an empty filter and stays one when there is no volume check and no usable
            // filter row.
            ICompositionFilter<Element> compFilter = new CompositeElementEmptyFilter();

            try
            {
                if (excludeVoidElements)
                {
                    // With the void check on, the root becomes an And composite, so the row
                    // filters must pass together with the non-zero volume test.
                    compFilter = filterFactory.Construct(FilterBooleanOperation.And);
                    var volFilter = new IsNonZeroVolumeFilter();
                    compFilter.Filters.Add(volFilter);
                }

                // The method returns early when every row is null, or when every row lacks a value
                // provider or a comparer.
                if (elementsFilter.All(x => x == null)
                    || elementsFilter.All(x => x.ValueProvider == null || x.CriteriaComparer == null))
                    return compFilter;

                // Rows are combined as row0 op0 (row1 op1 row2): the outer composite uses row 0's
                // join operation and the inner one uses row 1's. For example, And and Or give row0
                // And (row1 Or row2).
                ICompositionFilter<Element> outerFilter = filterFactory.
                    Construct(elementsFilter[0].NextFilterJoinOperation);

                outerFilter.Filters.Add(CreateFilterFromSMFilter(elementsFilter[0]));

                ICompositionFilter<Element> innerFilter = filterFactory
                    .Construct(elementsFilter[1].NextFilterJoinOperation);

                innerFilter.Filters.Add(CreateFilterFromSMFilter(elementsFilter[1]));
                innerFilter.Filters.Add(CreateFilterFromSMFilter(elementsFilter[2]));

                outerFilter.Filters.Add(innerFilter);

                // Without the volume check the row tree becomes the root; with it, the tree is
                // nested under the And composite.
                if (compFilter is CompositeElementEmptyFilter)
                    compFilter = outerFilter;
                else
                    compFilter.Filters.Add(outerFilter);
            }

            catch
            {
                // If building throws, the partly built tree is discarded and an empty filter is
                // used instead.
                compFilter = new CompositeElementEmptyFilter();
            }

            return compFilter;
        }
        /// <summary>
        /// A missing comparer or value provider is replaced by an Empty implementation; the
        /// criteria value is passed to the API through EmptyValueConverter.
        /// </summary>
        private static IFilter<Element> CreateFilterFromSMFilter(SMFilter smFilter)
        {
            return new ParameterValueFilter()
            {
                Criteria = smFilter.CriteriaApi,
                CriteriaValueConverterToApi = new EmptyValueConverter(),
                CriteriaComparer = smFilter.CriteriaComparer ?? new EmptyCriteriaComparer(),
                ValueProvider = smFilter.ValueProvider ?? new EmptyValueProvider()
            };
        }

        
        
    }
}
