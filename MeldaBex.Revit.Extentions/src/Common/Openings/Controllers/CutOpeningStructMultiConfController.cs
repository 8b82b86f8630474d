/*
 * Extends the base multi-configuration controller so that filtering by current selection is
 * switched off, both at construction and when the form closes. On close it also calls an optional
 * callback with an empty string and then reapplies the element browser's own sort filter. Any
 * exception in these steps is swallowed.
 */
namespace MeldaBex.Revit.Extentions.Common.Openings.Controllers
{
    using MeldaBex.Revit.Extentions.Common.Controls.Modify2.Controllers.ModifyModlessFormControls;
     
    internal class CutOpeningStructMultiConfController : Modless_MulticonfigurationController
    {
        /// <summary>
        /// Optional hook run on close with an empty string. Its bool result is ignored.
        /// </summary>
        public System.Func<string, bool> refreshCallback;
        public CutOpeningStructMultiConfController(string ConfigurationFolder) : base(ConfigurationFolder)
        {
            try
            {
                // Any exception here is swallowed, so construction never fails on this step.
                this.SortFilterController.FromSelection = false;
            }
            catch
            {
            }
        }

        public override void CloseDataRefresh()
        {
            if (this.SortFilterController != null)
            {
                this.SortFilterController.FromSelection = false;
            }
            try
            {
                if (refreshCallback != null)
                {
                    // If the callback throws, the catch below also skips reapplying the browser's
                    // sort filter.
                    refreshCallback("");
                }
                // Both objects are null-checked before SetSortFilter, so a browser without a
                // filter controller is skipped quietly.
                if (this._elementBrowser.FormMultiConfigurationController != null  && this._elementBrowser.FormMultiConfigurationController.SortFilterController != null)
                {
                    this._elementBrowser.FormMultiConfigurationController.SetSortFilter();
                }
            }
            catch
            {
            }
        }
    }
}
