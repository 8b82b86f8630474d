using System;
using System.Text;
using MeldaBex.CommonControls.Filtering.Interfaces;
using MeldaBex.CommonControls.ValueProviders.Interfaces;
using Autodesk.Revit.DB;

namespace MeldaBex.CommonControls.Filtering.Interfaces
{
    /// <summary>
    /// Class IsDoubleGreaterOrEqauls.
    /// Implements the <see cref="ICriteriaComparer{System.Object}" />
    /// </summary>
    /// <seealso cref="ICriteriaComparer{System.Object}" />
    public class IsDoubleGreaterOrEqauls : NamedCriteriaComparer, ICriteriaComparer<object>
    {

        /// <summary>
        /// Gets or sets the unique identifier.
        /// </summary>
        /// <value>The unique identifier.</value>
        public string Guid { get; set; } = "41886247-8392-4AE3-A467-1230A9F8ABBF";

        /// <summary>
        /// Sets the name, which NamedCriteriaComparer holds.
        /// </summary>
        public IsDoubleGreaterOrEqauls() => Name = Ac.Mui.Localization.GetString("globalCaptionSearchIsGreaterThanOrEqualsTo", "is greater than or equals to");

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

            // An empty or whitespace search term matches every element.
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
            // Both sides must parse as doubles in the current culture; if either fails the result
            // is false.
            var resultOfParseDoubleValue = double.TryParse(value?.ToString(), out doubleValue);
            if (resultOfParseDoubleValue == true)
            {
                var resultOfParseDoubleQueri = double.TryParse(criteriaToEvaluate?.ToString(), out doubleCriteria);
                if (resultOfParseDoubleQueri == true)
                {
                    // Uses the shared helper rather than >=, so equality is judged the same way as
                    // in the equals condition.
                    return Utilities.DoubleUtilities.IsMoreOrEqual(doubleValue, doubleCriteria);
                }
            }

            return false;
        }

        #endregion Implementation of ICriteriaComparer<object>
    }
}
