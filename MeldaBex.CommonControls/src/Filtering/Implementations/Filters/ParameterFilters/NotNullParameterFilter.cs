/*
 * Accepts an element when the supplied parameter provider returns a parameter for it, without
 * looking at the parameter's value.
 */
using MeldaBex.CommonControls.Filtering.Interfaces;
using MeldaBex.CommonControls.ValueProviders.Interfaces;
using Autodesk.Revit.DB;

namespace MeldaBex.CommonControls.Filtering.Implementations.Filters.ParameterFilters
{
    public class NotNullParameterFilter : IFilter<Element>
    {
        public string Name { get; set; }

        public string Guid { get; set; }

        public IValueProvider<Element, Parameter> ValueProvider { get; set; }

        public NotNullParameterFilter(IValueProvider<Element, Parameter> valueProvider)
        {
            ValueProvider = valueProvider;
        }

        public bool Belongs(Element item)
        {
            try
            {
                // A null ValueProvider, or any exception from Provide, rejects the element instead
                // of propagating.
                return ValueProvider.Provide(item) != null;
            }
            catch
            {
            }
            return false;
        }
    }
}
