using System;
using System.Linq;
using System.Text;
using MeldaBex.CommonControls.Filtering.Interfaces;
using MeldaBex.CommonControls.ValueProviders.Interfaces;
using Autodesk.Revit.DB;

namespace MeldaBex.CommonControls.Filtering.Interfaces
{
    /// <summary>
    /// Class IsStringContains.
    /// Implements the <see cref="ICriteriaComparer{System.Object}" />
    /// </summary>
    /// <seealso cref="ICriteriaComparer{System.Object}" />
    public class IsStringContains : NamedCriteriaComparer, ICriteriaComparer<object>
    {
        /// <summary>
        /// Gets or sets the unique identifier.
        /// </summary>
        /// <value>The unique identifier.</value>
        public string Guid { get; set; } = "F933E54F-3F84-4624-8301-B05F993EABB4";

        /// <summary>
        /// Sets the name, which NamedCriteriaComparer holds.
        /// </summary>
        public IsStringContains() => Name = Ac.Mui.Localization.GetString("globalCaptionSearchContains", "contains");

        #region Implementation of ICriteriaComparer<object>

        /// <summary>
        /// Meetses the criteria.
        /// </summary>
        /// <param name="e">The item to search through.</param>
        /// <param name="valueProvider">The provider.</param>
        /// <param name="criteria">The criteria.</param>
        /// <returns><c>true</c> if the element meets the criteria, <c>false</c> otherwise.</returns>
        public bool MeetsCriteria(Element e, IValueGeterAndSetter<Element, object> valueProvider, object criteria)
        {
            var value = valueProvider.Provide(e);
            // When both value and term are empty, the element matches; the next check covers the
            // same case.
            if (string.IsNullOrWhiteSpace(value?.ToString()))
            {
                if (string.IsNullOrWhiteSpace(criteria?.ToString()))
                {
                    return true;
                }
            }
            if (string.IsNullOrWhiteSpace(criteria?.ToString()))
            {
                return true;
            }

            // With a term present, an element with no value never matches.
            if (string.IsNullOrWhiteSpace(value?.ToString()))
            {
                return false;
            }

            // Case-insensitive through culture-sensitive ToLower; for example "Basic Wall"
            // contains "WALL".
            return value?.ToString().ToLower().Contains(criteria?.ToString().ToLower()) == true;
        }

        #endregion Implementation of ICriteriaComparer<object>
    }
}
