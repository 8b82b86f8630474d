/*
 * Passes an element when its value provider's parameter provider finds a parameter on it, ignoring
 * the criteria argument; its name comes from the localized exist caption.
 */
using Ac.Mui;
using MeldaBex.CommonControls.Filtering.Interfaces;
using MeldaBex.CommonControls.ValueProviders.Interfaces;
using Autodesk.Revit.DB;

namespace MeldaBex.CommonControls.Filtering.Implementations.CriteriaComparers
{
    public class ParameterNotNullCriteriaComparer : NamedCriteriaComparer, ICriteriaComparer<object>
    {
        public bool MeetsCriteria(Element e, IValueGeterAndSetter<Element, object> valueProvider, object criteria)
        {
            // Only presence is tested, not the parameter's value, so a found parameter with an
            // empty value still passes.
            return valueProvider.ParameterProvider.Provide(e) != null;
        }

        public string Guid { get; set; } = ValueNotNullCriteriaComparerGUID;

        public static string ValueNotNullCriteriaComparerGUID = "A28BEE25-3A77-4C7C-B6B1-819668EA6A34";

        public ParameterNotNullCriteriaComparer() => Name = Localization.GetString("globalCaptionExist", "exist");
    }
}
