/*
 * No-op getter and setter: Provide always returns null, and SetValue reports success without
 * touching the element.
 */
namespace MeldaBex.CommonControls.ValueProviders.Implementations
{
	using MeldaBex.CommonControls.ValueProviders.Interfaces;
	using Autodesk.Revit.DB;

	public class EmptyValueProvider : IValueGeterAndSetter<Element, object>
	{
		public IValueProvider<Element, Parameter> ParameterProvider { get; set; } = null;

		public object Provide(Element item)
		{
			return null;
		}

		public bool SetValue(Element item, object value)
		{
			return true;
		}
	}
}
