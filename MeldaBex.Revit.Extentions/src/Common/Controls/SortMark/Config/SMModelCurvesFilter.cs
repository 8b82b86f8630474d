/*
 * Selection filter that accepts model curves in the Lines category unless the given configuration
 * already returns sort-curve data for them. The configuration lookup is what keeps an already
 * known curve from being picked again. Without a configuration, every model line in the category
 * passes.
 */
using MeldaBex.ElementUtils.SelectionFilter;
using Autodesk.Revit.DB;

namespace MeldaBex.Revit.Extentions.Common.Controls.SortMark.Config
{
    public class SMModelCurvesFilter : ElementCategoryFilter
    {
        private SMConfig _smConfig;

        public SMModelCurvesFilter(SMConfig smConfig)
            : base(new[] { BuiltInCategory.OST_Lines }, false)
        {
            _smConfig = smConfig;
        }

        public override bool AllowElement(Element element)
        {
            if (element != null)
            {
                if (element is ModelCurve)
                {
                    if (element is ElementType)
                        return false;
                    if (element.Category != null)
                    {
                        foreach (var cat in _allowedCategories)
                        {
                            // Categories are matched by comparing the built-in category's integer
                            // value with the integer value of the element's category id.
                            if ((int)cat == element.Category.Id.IntegerValue)
                            {
                                if (!_checkIfElementIsInstance)
                                {
                                    try
                                    {
                                        // A curve the configuration already knows is rejected. Any
                                        // exception from that lookup is swallowed, and the curve
                                        // is then accepted.
                                        if (_smConfig != null && _smConfig.GetPickSortCurvesDataItem(element) != null)
                                            return false;
                                    }
                                    catch
                                    {
                                    } 
                                    return true;
                                }
                                else
                                if (_checkIfElementIsInstance && element is FamilyInstance)
                                    return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
    }
}
