using System;
using System.Text;
using MeldaBex.CommonControls.Filtering.Interfaces;
using MeldaBex.CommonControls.ValueProviders.Interfaces;
using Autodesk.Revit.DB;

namespace MeldaBex.CommonControls.Filtering.Interfaces
{
    /// <summary>
    /// Class IsStringEndsWith.
    /// Implements the <see cref="ICriteriaComparer{System.Object}" />
    /// </summary>
    /// <seealso cref="ICriteriaComparer{System.Object}" />
    public class IsStringEndsWith : NamedCriteriaComparer, ICriteriaComparer<object>
    {
        /// <summary>
        /// Gets or sets the unique identifier.
        /// </summary>
        /// <value>The unique identifier.</value>
        public string Guid { get; set; } = "E9F2E6E2-C757-48BE-87A7-53CC72D9B534";

        /// <summary>
        /// Sets the name, which NamedCriteriaComparer holds.
        /// </summary>
        public IsStringEndsWith() => Name = Ac.Mui.Localization.GetString("globalCaptionItemSearchEndsWith", "ends with");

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

            // Case-insensitive through culture-sensitive ToLower; for example "Wall-01" ends with
            // "-01".
            return value?.ToString().ToLower().EndsWith(criteria?.ToString().ToLower()) == true;
        }

        #endregion Implementation of ICriteriaComparer<object>
    }
}
