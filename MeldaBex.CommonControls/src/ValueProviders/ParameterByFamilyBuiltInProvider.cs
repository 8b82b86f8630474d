namespace MeldaBex.CommonControls.ValueProviders
{
	using MeldaBex.CommonControls.ValueProviders.Interfaces;
	using MeldaBex.ElementUtils;
	using Autodesk.Revit.DB;
	using Autodesk.Revit.DB.Structure;

	/// <summary>
	/// Defines the <see cref="ParameterByFamilyBuiltInProvider" />.
	/// </summary>
	public class ParameterByFamilyBuiltInProvider : IValueProvider<Element, Parameter>
	{
		private BuiltInParameter _parameter;

		/// <summary>
		/// Initializes a new instance of the <see cref="ParameterByFamilyBuiltInProvider"/> class.
		/// </summary>
		/// <param name="parameter">The parameter<see cref="BuiltInParameter"/>.</param>
		public ParameterByFamilyBuiltInProvider(BuiltInParameter parameter)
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
			// Only family instances have a family to read from; any other element, or null, yields
			// null.
			if (item is FamilyInstance)
			{
				// The null-conditional chain covers an instance without a symbol or a symbol
				// without a family.
				Element asFamily = (item as FamilyInstance)?.Symbol?.Family;
				if (asFamily != null)
				{
					return ParameterUtils.GetParameter(asFamily, _parameter);
				}
			}
			return null;
		}
	}
}
