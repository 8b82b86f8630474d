using System;
using System.Text;
using MeldaBex.CommonControls.Filtering.Interfaces;
using MeldaBex.CommonControls.ValueProviders.Interfaces;
using Autodesk.Revit.DB;

namespace MeldaBex.CommonControls.Filtering.Interfaces
{
    /// <summary>
    /// Class IsStringDoesNotBeginsWith.
    /// Implements the <see cref="ICriteriaComparer{System.Object}" />
    /// </summary>
    /// <seealso cref="ICriteriaComparer{System.Object}" />
    public class IsStringDoesNotBeginsWith : NamedCriteriaComparer, ICriteriaComparer<object>
    {
        /// <summary>
        /// Gets or sets the unique identifier.
        /// </summary>
        /// <value>The unique identifier.</value>
        public string Guid { get; set; } = "4BE465E8-E2AA-438E-A5CC-BAEA8C291C66";

        /// <summary>
        /// Sets the name, which NamedCriteriaComparer holds.
        /// </summary>
        public IsStringDoesNotBeginsWith() => Name = Ac.Mui.Localization.GetString("globalCaptionSearchDoesNotBeginWith", "does not begin with");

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

            // With a term present, an element with no value is excluded rather than counted as not
            // beginning with the term.
            if (string.IsNullOrWhiteSpace(value?.ToString()))
            {
                return false;
            }

            // Case-insensitive negation of StartsWith; for example "Door" against the term "wa"
            // matches.
            return value?.ToString().ToLower().StartsWith(criteria?.ToString().ToLower()) == false;
        }

        #endregion Implementation of ICriteriaComparer<object>
    }
}
