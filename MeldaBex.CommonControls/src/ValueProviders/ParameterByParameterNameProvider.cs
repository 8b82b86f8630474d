namespace MeldaBex.CommonControls.ValueProviders
{
	using MeldaBex.CommonControls.ValueProviders.Interfaces;
	using MeldaBex.ElementUtils;
	using Autodesk.Revit.DB;

	/// <summary>
	/// Defines the <see cref="ParameterByParameterNameProvider" />.
	/// </summary>
	public class ParameterByParameterNameProvider : IValueProvider<Element, Parameter>
	{
		private string _parameterName;

		/// <summary>
		/// Initializes a new instance of the <see cref="ParameterByParameterNameProvider"/> class.
		/// </summary>
		/// <param name="parameterName">The parameterName<see cref="string"/>.</param>
		public ParameterByParameterNameProvider(string parameterName)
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
			// Looks the named parameter up on the element itself, not on its type or family.
			return ParameterUtils.GetParameter(item, _parameterName);
		}
	}
}
