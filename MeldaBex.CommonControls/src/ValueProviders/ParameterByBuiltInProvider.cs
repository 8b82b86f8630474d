namespace MeldaBex.CommonControls.ValueProviders
{
	using MeldaBex.CommonControls.ValueProviders.Interfaces;
	using MeldaBex.ElementUtils;
	using Autodesk.Revit.DB;

	/// <summary>
	/// Defines the <see cref="ParameterByBuiltInProvider" />.
	/// </summary>
	public class ParameterByBuiltInProvider : IValueProvider<Element, Parameter>
	{
		private BuiltInParameter _parameter;

		/// <summary>
		/// Initializes a new instance of the <see cref="ParameterByBuiltInProvider"/> class.
		/// </summary>
		/// <param name="parameter">The parameter<see cref="BuiltInParameter"/>.</param>
		public ParameterByBuiltInProvider(BuiltInParameter parameter)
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
			// Looks the built-in parameter up on the element itself, not on its type or family.
			return ParameterUtils.GetParameter(item, _parameter);
		}
	}
}
