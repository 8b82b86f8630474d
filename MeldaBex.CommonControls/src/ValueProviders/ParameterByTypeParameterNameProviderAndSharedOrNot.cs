namespace MeldaBex.CommonControls.ValueProviders
{
	using System.Linq;
	using MeldaBex.CommonControls.ValueProviders.Interfaces;
	using MeldaBex.ElementUtils;
	using Autodesk.Revit.DB;

	/// <summary>
	/// Defines the <see cref="ParameterByTypeParameterNameProviderAndSharedOrNot" />.
	/// </summary>
	public class ParameterByTypeParameterNameProviderAndSharedOrNot : IValueProvider<Element, Parameter>
	{
		private string _parameterName;

		/// <summary>
		/// Initializes a new instance of the <see cref="ParameterByTypeParameterNameProviderAndSharedOrNot"/> class.
		/// </summary>
		/// <param name="parameterName">The parameterName<see cref="string"/>.</param>
		/// <param name="isShared">The isShared<see cref="bool"/>.</param>
		public ParameterByTypeParameterNameProviderAndSharedOrNot(string parameterName, bool isShared)
		{
			_parameterName = parameterName;
			_isShared = isShared;
		}

		private bool _isShared = false;

		/// <summary>
		/// The Provide.
		/// </summary>
		/// <param name="item">The item<see cref="Element"/>.</param>
		/// <returns>The <see cref="Parameter"/>.</returns>
		public Parameter Provide(Element item)
		{
			var typeItem = ElementInfoUtils.GetElementType(item);
			try
			{
				// Several parameters can share one name on the type; the first whose shared flag
				// matches is returned, or null if none does.
				return typeItem?.GetParameters(_parameterName)?.FirstOrDefault(x => x.IsShared == _isShared);
			}
			catch
			{
			}

			// A missing type or any failure during the lookup gives null.
			return null;
		}
	}
}
