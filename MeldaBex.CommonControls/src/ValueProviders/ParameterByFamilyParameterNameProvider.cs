namespace MeldaBex.CommonControls.ValueProviders
{
	using MeldaBex.CommonControls.ValueProviders.Interfaces;
	using MeldaBex.ElementUtils;
	using Autodesk.Revit.DB;
	using Autodesk.Revit.DB.Structure;

	/// <summary>
	/// Defines the <see cref="ParameterByFamilyParameterNameProvider" />.
	/// </summary>
	public class ParameterByFamilyParameterNameProvider : IValueProvider<Element, Parameter>
	{
		private string _parameterName;

		/// <summary>
		/// Initializes a new instance of the <see cref="ParameterByFamilyParameterNameProvider"/> class.
		/// </summary>
		/// <param name="parameterName">The parameterName<see cref="string"/>.</param>
		public ParameterByFamilyParameterNameProvider(string parameterName)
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
			// Only family instances have a family to read from; any other element, or null, yields
			// null.
			if (item is FamilyInstance)
			{
				// The null-conditional chain covers an instance without a symbol or a symbol
				// without a family.
				Element asFamily = (item as FamilyInstance)?.Symbol?.Family;
				if (asFamily != null)
				{
					return ParameterUtils.GetParameter(asFamily, _parameterName);
				}
			}
			return null;
		}
	}
}
