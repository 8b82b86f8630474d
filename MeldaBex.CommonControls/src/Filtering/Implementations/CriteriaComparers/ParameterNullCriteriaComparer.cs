/*
 * The inverse of the exist comparer: an element passes when its value provider's parameter
 * provider returns null for it, whatever the criteria.
 */
using Ac.Mui;
using MeldaBex.CommonControls.Filtering.Interfaces;
using MeldaBex.CommonControls.ValueProviders.Interfaces;
using Autodesk.Revit.DB;

namespace MeldaBex.CommonControls.Filtering.Implementations.CriteriaComparers
{
    public class ParameterNullCriteriaComparer : NamedCriteriaComparer, ICriteriaComparer<object>
    {
        public bool MeetsCriteria(Element e, IValueGeterAndSetter<Element, object> valueProvider, object criteria)
        {
            // Nothing here catches exceptions, so a null valueProvider or ParameterProvider raises
            // a NullReferenceException to the caller.
            return valueProvider.ParameterProvider.Provide(e) == null;
        }
        public string Guid { get; set; } = ValueNullCriteriaComparerGUID;

        public static string ValueNullCriteriaComparerGUID = "88CBEB9B-B79E-44AB-A432-69FC28DB4A44";



        public ParameterNullCriteriaComparer() => Name = Localization.GetString("globalCaptionDoesNotExist", "not exist");
    }
}
