using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using MeldaBex.CommonControls.Filtering.Interfaces;

namespace MeldaBex.CommonControls.Filtering.Implementations
{
    /// <summary>
    /// Class CompositeAndSearchFilter.
    /// Implements the <see cref="ISearchFilter{System.Object}" />
    /// </summary>
    /// <seealso cref="ISearchFilter{System.Object}" />
    public class CompositeAndSearchFilter : ISearchFilter<object>
    {
        /// <summary>
        /// The search filters
        /// </summary>
        private IEnumerable<ISearchFilter<object>> _searchFilters;

        /// <summary>
        /// Gets or sets the unique identifier.
        /// </summary>
        /// <value>The unique identifier.</value>
        public string Guid { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CompositeAndSearchFilter" /> class.
        /// </summary>
        /// <param name="searchFilters">The search filters.</param>
        public CompositeAndSearchFilter(IEnumerable<ISearchFilter<object>> searchFilters)
        {
            // The sequence is stored, not copied, and is enumerated on every Belongs call, so a
            // lazy query is re-run each time.
            _searchFilters = searchFilters;
        }

        /// <summary>
        /// Determines whether the item belongs to every search filter.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="criteria">The filter criteria.</param>
        /// <returns><c>true</c> if all filters accept the item, <c>false</c> otherwise.</returns>
        public bool Belongs(object item, object criteria)
        {
            // Stays true unless a child rejects, so an empty filter set accepts every item.
            bool belongsResult = true;

            foreach (var filter in _searchFilters)
            {
                // Returns at the first rejection, so later filters are not evaluated.
                if (filter.Belongs(item, criteria) == false)
                {
                    return false;
                }
            }

            return belongsResult;
        }
    }

    public class CompositeOrSearchFilter : ISearchFilter<object>
    {
        private IEnumerable<ISearchFilter<object>> _searchFilters;

        public string Guid { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The sequence is stored, not copied, and is re-enumerated on every Belongs call.
        /// </summary>
        public CompositeOrSearchFilter(IEnumerable<ISearchFilter<object>> searchFilters)
        {
            _searchFilters = searchFilters;
        }

        public bool Belongs(object item, object criteria)
        {
            // Starts false, so an empty filter set rejects every item, the opposite of the and
            // composite.
            bool belongsResult = false;

            foreach (var filter in _searchFilters)
            {
                var belongsTest = filter.Belongs(item, criteria);
                belongsResult = belongsTest || belongsResult;
                // Returns at the first acceptance, so later filters are not evaluated.
                if (belongsResult == true)
                {
                    return true;
                }
            }

            return belongsResult;
        }
    }
}
