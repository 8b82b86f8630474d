namespace MeldaBex.CommonControls.ValueProviders
{
	using System.Linq;
	using MeldaBex.CommonControls.ValueProviders.Interfaces;
	using MeldaBex.ElementUtils;
	using Autodesk.Revit.DB;

	/// <summary>
	/// Defines the <see cref="ParameterByParameterNameProviderAndSharedOrNot" />.
	/// </summary>
	public class ParameterByParameterNameProviderAndSharedOrNot : IValueProvider<Element, Parameter>
	{
		private string _parameterName;

		/// <summary>
		/// Initializes a new instance of the <see cref="ParameterByParameterNameProviderAndSharedOrNot"/> class.
		/// </summary>
		/// <param name="parameterName">The parameterName<see cref="string"/>.</param>
		/// <param name="isShared">The isShared<see cref="bool"/>.</param>
		public ParameterByParameterNameProviderAndSharedOrNot(string parameterName, bool isShared)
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
			try
			{
				// Several parameters can share one name; the first whose shared flag matches is
				// returned, or null if none does.
				return item?.GetParameters(_parameterName)?.FirstOrDefault(x => x.IsShared == _isShared);
			}
			catch
			{
			}

			// A null element or any failure during the lookup gives null.
			return null;
		}
	}
}
