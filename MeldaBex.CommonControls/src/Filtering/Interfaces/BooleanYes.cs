using System;
using System.Text;
using MeldaBex.CommonControls.Filtering.Interfaces;
using MeldaBex.CommonControls.ValueProviders.Interfaces;
using Autodesk.Revit.DB;

namespace MeldaBex.CommonControls.Filtering.Interfaces
{
    /// <summary>
    /// Class BooleanYes.
    /// Implements the <see cref="ICriteriaComparer{System.Object}" />
    /// </summary>
    /// <seealso cref="ICriteriaComparer{System.Object}" />
    public class BooleanYes : NamedCriteriaComparer, ICriteriaComparer<object>
    {

        /// <summary>
        /// The boolean yes unique identifier
        /// </summary>
        public static string BooleanYesGuid = "9EFEAD10-E713-4A24-A382-243B25566344";
        /// <summary>
        /// Gets or sets the unique identifier.
        /// </summary>
        /// <value>The unique identifier.</value>
        public string Guid { get; set; } = BooleanYesGuid;

        /// <summary>
        /// Sets the name, which NamedCriteriaComparer holds.
        /// </summary>
        public BooleanYes() => Name = Ac.Mui.Localization.GetString("globalCaptionYes", "Yes");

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
            // Matches only when the provided value's text is exactly "1"; a null value never
            // matches, and the criteria argument is ignored.
            return (valueProvider.Provide(e))?.ToString() == "1";
        }

        #endregion Implementation of ICriteriaComparer<object>
    }
}
