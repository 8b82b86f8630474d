namespace MeldaBex.Revit.Extentions.Common.Controls.Modify2.Controllers.ModifyModlessFormControls
{
    /// <summary>
    /// Controller of a modeless form whose configurations are kept in a configuration folder. Its
    /// element browser shows the elements under the controller's sort filter.
    /// </summary>
    public class Modless_MulticonfigurationController
    {
        protected readonly string _configurationFolder;
        protected ElementBrowser _elementBrowser;

        public SortFilterController SortFilterController { get; }

        public Modless_MulticonfigurationController(string configurationFolder)
        {
            _configurationFolder = configurationFolder;
            SortFilterController = new SortFilterController();
            _elementBrowser = new ElementBrowser(this);
        }

        /// <summary>
        /// Called when the form's data is refreshed on closing; derived controllers add their steps.
        /// </summary>
        public virtual void CloseDataRefresh()
        {
        }

        /// <summary>
        /// Applies the current sort filter to the element browser.
        /// </summary>
        public void SetSortFilter()
        {
            _elementBrowser.FromSelection = SortFilterController.FromSelection;
        }
    }

    /// <summary>
    /// Sort and filter settings of the element browser; with FromSelection only the selected
    /// elements are taken.
    /// </summary>
    public class SortFilterController
    {
        public bool FromSelection = true;
    }

    /// <summary>
    /// The form's list of elements, with the sort filter last applied to it.
    /// </summary>
    public class ElementBrowser
    {
        public Modless_MulticonfigurationController FormMultiConfigurationController;
        public bool FromSelection = true;

        public ElementBrowser(Modless_MulticonfigurationController controller)
        {
            FormMultiConfigurationController = controller;
        }
    }
}
