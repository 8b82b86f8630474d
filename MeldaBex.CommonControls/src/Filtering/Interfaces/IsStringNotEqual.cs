using System;
using System.Text;
using MeldaBex.CommonControls.Filtering.Interfaces;
using MeldaBex.CommonControls.ValueProviders.Interfaces;
using Autodesk.Revit.DB;

namespace MeldaBex.CommonControls.Filtering.Interfaces
{
    /// <summary>
    /// Class IsStringNotEqual.
    /// Implements the <see cref="ICriteriaComparer{System.Object}" />
    /// </summary>
    /// <seealso cref="ICriteriaComparer{System.Object}" />
    public class IsStringNotEqual : NamedCriteriaComparer, ICriteriaComparer<object>
    {
        /// <summary>
        /// Gets or sets the unique identifier.
        /// </summary>
        /// <value>The unique identifier.</value>
        public string Guid { get; set; } = "314AA3C6-BFBB-443F-9010-BD8F77BDC2FE";

        /// <summary>
        /// Sets the name, which NamedCriteriaComparer holds.
        /// </summary>
        public IsStringNotEqual() => Name = Ac.Mui.Localization.GetString("globalCaptionSearchDoesNotEqual", "is not equal");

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
            // equal.
            if (string.IsNullOrWhiteSpace(value?.ToString()))
            {
                return false;
            }

            // Case-insensitive, so "WALL" and "wall" are treated as equal and do not match.
            return value?.ToString().ToLower() != criteria?.ToString().ToLower();
        }

        #endregion Implementation of ICriteriaComparer<object>
    }
}
