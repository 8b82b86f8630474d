using System;
using System.Text;
using MeldaBex.CommonControls.Filtering.Interfaces;
using MeldaBex.CommonControls.ValueProviders.Interfaces;
using Autodesk.Revit.DB;

namespace MeldaBex.CommonControls.Filtering.Interfaces
{
    /// <summary>
    /// Class IsDoubleNotEqual.
    /// Implements the <see cref="ICriteriaComparer{System.Object}" />
    /// </summary>
    /// <seealso cref="ICriteriaComparer{System.Object}" />
    public class IsDoubleNotEqual : NamedCriteriaComparer, ICriteriaComparer<object>
    {
        /// <summary>
        /// Gets or sets the unique identifier.
        /// </summary>
        /// <value>The unique identifier.</value>
        public string Guid { get; set; } = "{4393E78B-5F20-4334-9CDA-5B57A1ECCB11}";

        /// <summary>
        /// Sets the name, which NamedCriteriaComparer holds.
        /// </summary>
        public IsDoubleNotEqual() => Name = Ac.Mui.Localization.GetString("globalCaptionSearchDoesNotEqual", "is not equal");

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

            // An element with no value is excluded, even though an empty value is arguably not
            // equal to the term.
            if (string.IsNullOrWhiteSpace(value?.ToString()))
            {
                return false;
            }

            double doubleValue = 0d;
            double doubleCriteria = 0d;
            // An unparsable value or term gives false, not true, so non-numeric values never count
            // as not equal.
            var resultOfParseDoubleValue = double.TryParse(value?.ToString(), out doubleValue);
            if (resultOfParseDoubleValue == true)
            {
                var resultOfParseDoubleQueri = double.TryParse(criteriaToEvaluate?.ToString(), out doubleCriteria);
                if (resultOfParseDoubleQueri == true)
                {
                    // Exact negation of the equals helper, so the two conditions always disagree
                    // on parsable input.
                    return !Utilities.DoubleUtilities.IsDoublesEqual(doubleValue, doubleCriteria);
                }
            }

            return false;
        }

        #endregion Implementation of ICriteriaComparer<object>
    }
}
