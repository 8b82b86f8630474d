using Autodesk.Revit.DB;
using System;
using System.Text;
using MeldaBex.CommonControls.Filtering.Interfaces;
using MeldaBex.CommonControls.ValueProviders.Interfaces;

namespace MeldaBex.CommonControls.Filtering.Interfaces
{
    /// <summary>
    /// Class BooleanNo.
    /// Implements the <see cref="ICriteriaComparer{System.Object}" />
    /// </summary>
    /// <seealso cref="ICriteriaComparer{System.Object}" />
    public class BooleanNo : NamedCriteriaComparer, ICriteriaComparer<object>
    {
        /// <summary>
        /// The boolean no unique identifier
        /// </summary>
        public static string BooleanNoGuid = "BF1D181F-C4A1-48B3-9791-F2FF94A25EF5";

        /// <summary>
        /// Gets or sets the unique identifier.
        /// </summary>
        /// <value>The unique identifier.</value>
        public string Guid { get; set; } = BooleanNoGuid;

        /// <summary>
        /// Sets the name, which NamedCriteriaComparer holds.
        /// </summary>
        public BooleanNo() => Name = Ac.Mui.Localization.GetString("globalCaptionNo", "No");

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
            // Matches only when the provided value's text is exactly "0"; a null value gives null,
            // which never equals "0", so elements without a value fail. The criteria argument is
            // ignored.
            return valueProvider.Provide(e)?.ToString() == "0";
        }

        #endregion Implementation of ICriteriaComparer<object>
    }
}
