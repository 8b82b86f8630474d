using System.Collections.Generic;
using Ac.Mui;
using MeldaBex.CommonControls.Filtering.Implementations.CriteriaComparers;
using MeldaBex.CommonControls.Filtering.Interfaces;
using MeldaBex.CommonControls.ValueChecking;
using MeldaBex.CommonControls.ValueChecking.Implementations;
using MeldaBex.CommonControls.ValueChecking.Interfaces;
using MeldaBex.CommonControls.ValueConverter;
using MeldaBex.CommonControls.ValueConverter.Implementations;
using MeldaBex.CommonControls.ValueConverter.Interfaces;
using MeldaBex.CommonControls.ValueProviders;
using MeldaBex.CommonControls.ValueProviders.Implementations;
using MeldaBex.CommonControls.ValueProviders.Interfaces;
using Autodesk.Revit.DB;

namespace MeldaBex.CommonControls.Filtering.Implementations.FiltersBy
{
    /// <summary>
    /// The "none" option. Every part is a no-op, so choosing it makes every element pass. It is an
    /// ElementFilterBy so that a combo listing it first, then ElementFilterBy items, reads every
    /// item's Name through the same property (Mono binds DisplayMember through the first item's class).
    /// </summary>
    public class EmptyFilterBy : ElementFilterBy
    {
        public EmptyFilterBy()
        {
            // This fixed id identifies the "none" choice and must stay stable.
            Guid = "3B4F5008-E173-4FDD-9692-78D87FF0E2C5";
            // The second argument is the text used when no localized string is found.
            Name = Localization.GetString("globalCaptionSearchNone", "none");
            ValueProvider = new EmptyValueProvider();
            // Its single comparer always returns true.
            Criterias = new List<ICriteriaComparer<object>>() { new EmptyCriteriaComparer() };
            CriteriaValueChecker = new EmptyValueChecker();
            CriteriaValueConverterToApi = new EmptyValueConverter();
            CriteriaValueConverterFromApi = new EmptyValueConverter();
        }
    }
}
