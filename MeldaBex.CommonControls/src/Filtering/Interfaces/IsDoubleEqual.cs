using System;
using System.Text;
using MeldaBex.CommonControls.Filtering.Interfaces;
using MeldaBex.CommonControls.ValueProviders.Interfaces;
using Autodesk.Revit.DB;

namespace MeldaBex.CommonControls.Filtering.Interfaces
{
    /// <summary>
    /// Class IsDoubleEqual.
    /// Implements the <see cref="ICriteriaComparer{System.Object}" />
    /// </summary>
    /// <seealso cref="ICriteriaComparer{System.Object}" />
    public class IsDoubleEqual : NamedCriteriaComparer, ICriteriaComparer<object>
    {
        /// <summary>
        /// Gets or sets the unique identifier.
        /// </summary>
        /// <value>The unique identifier.</value>
        public string Guid { get; set; } = "AA2F96BA-DD70-4A00-84F3-0C4CD0E9EE82";

        /// <summary>
        /// Sets the name, which NamedCriteriaComparer holds.
        /// </summary>
        public IsDoubleEqual() => Name = Ac.Mui.Localization.GetString("globalCaptionSearchEquals", "equals");

        #region Implementation of ICriteriaComparer<object>

        /// <summary>
        /// Meetses the criteria.
        /// </summary>
        /// <param name="e">The item to search through.</param>
        /// <param name="valueProvider">The provider.</param>
        /// <param name="criteriaToEvaluate">The criteria.</param>
        /// <returns><c>true</c> if the element meets the criteria, <c>false</c> otherwise.</returns>
        public bool MeetsCriteria(Element e, IValueGeterAndSetter<Element, object> valueProvider, object criteriaToEvaluate)
        {
            var value = valueProvider.Provide(e);

            // An empty or whitespace search term matches every element, so an unfilled condition
            // does not narrow the result.
            if (string.IsNullOrWhiteSpace(criteriaToEvaluate?.ToString()))
            {
                return true;
            }

            // With a term present, an element with no value never matches.
            if (string.IsNullOrWhiteSpace(value?.ToString()))
            {
                return false;
            }

            double doubleValue = 0d;
            double doubleCriteria = 0d;
            // Both sides are parsed with the current culture; if either fails to parse the element
            // does not match.
            var resultOfParseDoubleValue = double.TryParse(value?.ToString(), out doubleValue);
            if (resultOfParseDoubleValue == true)
            {
                var resultOfParseDoubleQueri = double.TryParse(criteriaToEvaluate?.ToString(), out doubleCriteria);
                if (resultOfParseDoubleQueri == true)
                {
                    // Equality is decided by the shared helper rather than ==, so its tolerance,
                    // if any, applies here.
                    return Utilities.DoubleUtilities.IsDoublesEqual(doubleValue, doubleCriteria);
                }
            }

            return false;
        }

        #endregion Implementation of ICriteriaComparer<object>
    }
}
