namespace MeldaBex.CommonControls.ValueProviders.Implementations.Elements
{
	using System.Collections.Generic;
	using MeldaBex.CommonControls.ValueProviders.Interfaces;
	using MeldaBex.ElementUtils;
	using Autodesk.Revit.DB;

	/// <summary>
	/// Defines the <see cref="ElementsProviderEmpty" />.
	/// </summary>
	public class ElementsProviderEmpty : IValueProvider<Document, List<Element>>
	{
		/// <summary>
		/// The Provide.
		/// </summary>
		/// <param name="doc">The doc<see cref="Document"/>.</param>
		/// <returns>The <see cref="List{Element}"/>.</returns>
		public List<Element> Provide(Document doc)
		{
			// A fresh list each call, so callers may change it freely.
			return new List<Element>();
		}
	}
}
