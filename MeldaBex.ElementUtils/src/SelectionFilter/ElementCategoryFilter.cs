using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace MeldaBex.ElementUtils.SelectionFilter
{
    /// <summary>
    /// Lets the user pick only elements of the given categories, and with checkIfElementIsInstance
    /// only family instances.
    /// </summary>
    public class ElementCategoryFilter : ISelectionFilter
    {
        protected IEnumerable<BuiltInCategory> _allowedCategories;
        protected bool _checkIfElementIsInstance;

        public ElementCategoryFilter(BuiltInCategory[] allowedCategories, bool checkIfElementIsInstance)
        {
            _allowedCategories = allowedCategories;
            _checkIfElementIsInstance = checkIfElementIsInstance;
        }

        public virtual bool AllowElement(Element element)
        {
            if (element?.Category == null || element is ElementType)
                return false;
            if (!_allowedCategories.Any(c => (int)c == element.Category.Id.IntegerValue))
                return false;
            return !_checkIfElementIsInstance || element is FamilyInstance;
        }
    }
}
