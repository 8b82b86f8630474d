namespace MeldaBex.CommonControls.ValueProviders
{
	using MeldaBex.CommonControls.ValueProviders.Interfaces;
	using MeldaBex.ElementUtils;
	using Autodesk.Revit.DB;

	/// <summary>
	/// Defines the <see cref="ParameterByTypeBuiltInProvider" />.
	/// </summary>
	public class ParameterByTypeBuiltInProvider : IValueProvider<Element, Parameter>
	{
		private BuiltInParameter _parameter;

		/// <summary>
		/// Initializes a new instance of the <see cref="ParameterByTypeBuiltInProvider"/> class.
		/// </summary>
		/// <param name="parameter">The parameter<see cref="BuiltInParameter"/>.</param>
		public ParameterByTypeBuiltInProvider(BuiltInParameter parameter)
		{
			_parameter = parameter;
		}

		/// <summary>
		/// The Provide.
		/// </summary>
		/// <param name="item">The item<see cref="Element"/>.</param>
		/// <returns>The <see cref="Parameter"/>.</returns>
		public Parameter Provide(Element item)
		{
			// Reads from the element's type, so the value is shared by every instance of that
			// type.
			return ParameterUtils.GetParameter(ElementInfoUtils.GetElementType(item), _parameter);
		}
	}
}
