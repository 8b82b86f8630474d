/*
 * Tests an element against a user criterion. CriteriaValueConverterToApi converts the criteria
 * text for the API, then CriteriaComparer judges the element's value, read through ValueProvider,
 * against the result.
 */
using MeldaBex.CommonControls.Filtering.Interfaces;
using MeldaBex.CommonControls.ValueChecking.Interfaces;
using MeldaBex.CommonControls.ValueConverter.Interfaces;
using MeldaBex.CommonControls.ValueProviders.Interfaces;
using Autodesk.Revit.DB;

namespace MeldaBex.CommonControls.Filtering.Implementations.Filters.ParameterFilters
{
	public class ParameterValueFilter : IFilter<Element>
	{
        public string Name { get; set; }

        public string Guid { get; set; }

        public string Criteria { get; set; }

        public IValueGeterAndSetter<Element, object> ValueProvider  {get; set; }

        public ICriteriaComparer<object> CriteriaComparer { get; set; }

        public IValueConverter<object, object> CriteriaValueConverterToApi { get; set; }

        public bool Belongs(Element item)
		{
            // With no CriteriaComparer every element passes and the converter is never called;
            // otherwise a null converter throws, since nothing here is caught.
            return (CriteriaComparer?.MeetsCriteria(item, ValueProvider, CriteriaValueConverterToApi.Convert(Criteria)) ?? true);
        }
    }
}
