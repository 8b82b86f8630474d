/*
 * A comparer that accepts every element, whatever the value provider or criteria, named with the
 * localized caption for none.
 */
using Ac.Mui;
using MeldaBex.CommonControls.Filtering.Interfaces;
using MeldaBex.CommonControls.ValueProviders.Interfaces;
using Autodesk.Revit.DB;

namespace MeldaBex.CommonControls.Filtering.Implementations.CriteriaComparers
{
	public class EmptyCriteriaComparer : ICriteriaComparer<object>
	{
        public bool MeetsCriteria(Element e, IValueGeterAndSetter<Element, object> valueProvider, object criteria)
        {
            return true;
        }

        public string Guid { get; set; } = EmptyCriteriaComparerGUID;

        /// <summary>
        /// Public, static and writable, so a change to it alters the default Guid of instances
        /// created afterwards.
        /// </summary>
        public static string EmptyCriteriaComparerGUID = "21236D56-F294-4252-BB72-24CF05E3094B";
        public string Name { get; set; } = Localization.GetString("globalCaptionSearchNone", "none");
    }
}
