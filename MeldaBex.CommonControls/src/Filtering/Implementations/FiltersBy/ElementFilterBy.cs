/*
 * Describes one property that elements can be filtered by: the ValueProvider that reads its value,
 * the comparers that apply to it, a checker for criteria values, and converters that turn criteria
 * values to and from the API form. It holds these parts only as settable properties and has no
 * logic of its own, so every part stays null until a caller assigns it.
 */
using MeldaBex.CommonControls.Filtering.Interfaces;
using MeldaBex.CommonControls.Filtering.Implementations.CriteriaComparers;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using MeldaBex.CommonControls.ValueProviders;
using MeldaBex.CommonControls.ValueChecking;
using MeldaBex.CommonControls.ValueChecking.Interfaces;
using MeldaBex.CommonControls.ValueChecking.Implementations;
using MeldaBex.CommonControls.ValueProviders.Implementations;
using MeldaBex.CommonControls.ValueConverter;
using MeldaBex.CommonControls.ValueConverter.Interfaces;
using MeldaBex.CommonControls.ValueConverter.Implementations;
using MeldaBex.CommonControls.ValueProviders.Interfaces;

namespace MeldaBex.CommonControls.Filtering.Implementations.FiltersBy
{
    public class ElementFilterBy : IFilterBy<Element, object> 
    {
        public string Guid { get; set; }

        public string Name { get; set; }

        public IValueGeterAndSetter<Element, object> ValueProvider { get; set; }

        public List<ICriteriaComparer<object>> Criterias { get; set; }

        public IValueCheck<object> CriteriaValueChecker { get; set; }

        public IValueConverter<object, object> CriteriaValueConverterToApi { get; set; }

        public IValueConverter<object, object> CriteriaValueConverterFromApi { get; set; }

    }
}
