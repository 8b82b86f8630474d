namespace MeldaBex.CommonControls.ValueProviders
{
	using MeldaBex.CommonControls.ValueProviders.Interfaces;
	using MeldaBex.ElementUtils;
	using Autodesk.Revit.DB;
	using Autodesk.Revit.DB.Structure;

	/// <summary>
	/// Defines the <see cref="ParameterByTypeParameterNameProvider" />.
	/// </summary>
	public class ParameterByTypeParameterNameProvider : IValueProvider<Element, Parameter>
	{
		private string _parameterName;

		/// <summary>
		/// Initializes a new instance of the <see cref="ParameterByTypeParameterNameProvider"/> class.
		/// </summary>
		/// <param name="parameterName">The parameterName<see cref="string"/>.</param>
		public ParameterByTypeParameterNameProvider(string parameterName)
		{
			_parameterName = parameterName;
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
			return ParameterUtils.GetParameter(ElementInfoUtils.GetElementType(item), _parameterName);
		}
	}
}
