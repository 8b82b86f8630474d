namespace MeldaBex.CommonControls.ValueProviders
{
	using MeldaBex.CommonControls.ValueProviders.Interfaces;
	using Autodesk.Revit.DB;

	/// <summary>
	/// Defines the <see cref="EmptyParameterProvider" />.
	/// </summary>
	public class EmptyParameterProvider : IValueProvider<Element, Parameter>
	{
		/// <summary>
		/// The Provide.
		/// </summary>
		/// <param name="item">The item<see cref="Element"/>.</param>
		/// <returns>The <see cref="Parameter"/>.</returns>
		public Parameter Provide(Element item)
		{
			// Always returns null, so value providers built on it read defaults and cannot write.
			return null;
		}
	}
}
