/*
 * Accepts elements whose category id is in a list given at construction; the constructor rejects a
 * null or empty list by throwing.
 */
using System.Collections.Generic;
using System.Linq;
using MeldaBex.CommonControls.Filtering.Interfaces;
using MeldaBex.Utilities;
using Autodesk.Revit.DB;

namespace MeldaBex.CommonControls.Filtering.Implementations.Filters.ElementFilters
{
    public class ElementsCategoryFilter : IFilter<Element>
    {
        public string Name { get; set; }

        public string Guid { get; set; }

        List<int> _categoriesIds = new List<int>();

        public ElementsCategoryFilter(List<int> categoryIds)
        {
            if (CollectionUtils.IsNullOrEmptyIList(categoryIds))
            {
                throw new System.ArgumentNullException("List of categories is empty");
            }
            _categoriesIds = categoryIds;
        }

        public bool Belongs(Element item)
        {
            try
            {
                // An element with no category, or a null element, maps to -1, which matches only
                // when -1 is in the list; for example, ids [-1] accept only such elements. Any
                // exception yields false.
                return _categoriesIds.Any(id => id == (item?.Category?.Id.IntegerValue ?? -1));
            }
            catch
            {
            }
            return false;
        }
    }
}
