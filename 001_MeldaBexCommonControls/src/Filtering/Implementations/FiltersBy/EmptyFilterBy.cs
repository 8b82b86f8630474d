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
    /// The "none" option. Every part is a no-op, so choosing it makes every element pass.
    /// </summary>
    public class EmptyFilterBy : IFilterBy<Element, object>
    {
        /// <summary>
        /// This fixed id identifies the "none" choice and must stay stable.
        /// </summary>
        public string Guid { get; set; } = "3B4F5008-E173-4FDD-9692-78D87FF0E2C5";

        /// <summary>
        /// The second argument is the text used when no localized string is found.
        /// </summary>
        public string Name { get; set; } = Localization.GetString("globalCaptionSearchNone", "none");

        public IValueGeterAndSetter<Element, object> ValueProvider { get; set; } = new EmptyValueProvider();

        /// <summary>
        /// Its single comparer always returns true.
        /// </summary>
        public List<ICriteriaComparer<object>> Criterias { get; set; } = new List<ICriteriaComparer<object>>() { new EmptyCriteriaComparer() };

        public IValueCheck<object> CriteriaValueChecker { get; set; } = new EmptyValueChecker();

        public IValueConverter<object, object> CriteriaValueConverterToApi { get; set; } = new EmptyValueConverter();

        public IValueConverter<object, object> CriteriaValueConverterFromApi { get; set; } = new EmptyValueConverter();
    }
}
