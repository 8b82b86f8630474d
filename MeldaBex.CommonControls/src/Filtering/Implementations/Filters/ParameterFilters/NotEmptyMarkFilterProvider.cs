/*
 * A factory for a preset parameter filter that tests the built-in Mark parameter, read as a
 * string, with IsStringNotEmpty.
 */
using MeldaBex.CommonControls.Filtering.Interfaces;
using Autodesk.Revit.DB;
using MeldaBex.Repository.Data.Factory.Interfaces;
using MeldaBex.CommonControls.ValueProviders;
using MeldaBex.CommonControls.ValueConverter.Implementations;

namespace MeldaBex.CommonControls.Filtering.Implementations.Filters.ParameterFilters
{
    public class NotEmptyMarkFilterProvider : IFactory<IFilter<Element>>
	{
		public IFilter<Element> Construct()
		{
			// Each call returns a new filter with the same fixed Guid and an empty criteria
			// string, passed through EmptyValueConverter.
			return new ParameterValueFilter()
			{
				Guid = "B2CBD078-B5F7-4CE0-8BF1-7239A497F5E9",
				Name = "Not empty Mark",
				Criteria = "",
				ValueProvider = new StringByParamValueProvider(new ParameterByBuiltInProvider(BuiltInParameter.ALL_MODEL_MARK)),
				CriteriaValueConverterToApi = new EmptyValueConverter(),
				CriteriaComparer = new IsStringNotEmpty()
			};
		}
	}
}
