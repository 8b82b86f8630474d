/*
 * Four getter and setter adapters share one pattern. Each asks its ParameterProvider for a
 * Parameter of the given element, reads it through a different ParameterUtils method, and writes
 * any value back through ParameterUtils.SetParameterValue. The provider comes from the constructor
 * and must be non-null before Provide or SetValue is called, since both call it directly. The
 * classes differ only in how the value is read: as an integer defaulting to 0, as a double, as a
 * value string, or as a string, with both string readers defaulting to empty.
 */
namespace MeldaBex.CommonControls.ValueProviders
{
	using MeldaBex.CommonControls.ValueProviders.Interfaces;
	using MeldaBex.ElementUtils;
	using Autodesk.Revit.DB;

	public class IntegerByParamValueProvider : IValueGeterAndSetter<Element, object>
	{
		public IValueProvider<Element, Parameter> ParameterProvider { get; set; } = null;

		public IntegerByParamValueProvider(IValueProvider<Element, Parameter> parameterProvider)
		{
			ParameterProvider = parameterProvider;
		}

		public object Provide(Element item)
		{
			return ParameterUtils.GetParameterValueAsInteger(ParameterProvider.Provide(item), 0);
		}

		public bool SetValue(Element item, object value)
		{
			return ParameterUtils.SetParameterValue(ParameterProvider.Provide(item), value);
		}
	}

	public class DoubleByParamValueProvider : IValueGeterAndSetter<Element, object>
	{
		public IValueProvider<Element, Parameter> ParameterProvider { get; set; } = null;

		public DoubleByParamValueProvider(IValueProvider<Element, Parameter> parameterProvider)
		{
			ParameterProvider = parameterProvider;
		}

		public object Provide(Element item)
		{
			return ParameterUtils.GetParameterValueAsDoubleNotNullable(ParameterProvider.Provide(item));
		}

		public bool SetValue(Element item, object value)
		{
			return ParameterUtils.SetParameterValue(ParameterProvider.Provide(item), value);
		}
	}

	/// <summary>
	/// Differs from StringByParamValueProvider below only by reading through
	/// GetParameterValueAsValueStringNotNullable instead of GetParameterValueAsStringNotNullable.
	/// </summary>
	public class StringAsValueProviders: IValueGeterAndSetter<Element, object>
	{
		public IValueProvider<Element, Parameter> ParameterProvider { get; set; } = null;
		public StringAsValueProviders(IValueProvider<Element, Parameter> parameterProvider)
		{
			ParameterProvider = parameterProvider;
		}

		public object Provide(Element item)
		{
			return ParameterUtils.GetParameterValueAsValueStringNotNullable(ParameterProvider.Provide(item), "");
		}

		public bool SetValue(Element item, object value)
		{
			return ParameterUtils.SetParameterValue(ParameterProvider.Provide(item), value);
		}
	}

	public class StringByParamValueProvider : IValueGeterAndSetter<Element, object>
	{
		public IValueProvider<Element, Parameter> ParameterProvider { get; set; } = null;
		public StringByParamValueProvider(IValueProvider<Element, Parameter> parameterProvider)
		{
			ParameterProvider = parameterProvider;
		}

		public object Provide(Element item)
		{
			return ParameterUtils.GetParameterValueAsStringNotNullable(ParameterProvider.Provide(item), "");
		}

		public bool SetValue(Element item, object value)
		{
			return ParameterUtils.SetParameterValue(ParameterProvider.Provide(item), value);
		}
	}
}
