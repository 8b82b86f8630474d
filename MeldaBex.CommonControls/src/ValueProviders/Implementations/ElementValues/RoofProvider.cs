namespace MeldaBex.CommonControls.ValueProviders.Implementations.ElementValues
{
	using System.Collections.Generic;
	using MeldaBex.CommonControls.ValueProviders.Interfaces;
	using MeldaBex.ElementUtils;
	using Autodesk.Revit.DB;

	/// <summary>
	/// Defines the <see cref="RoofProvider" />.
	/// </summary>
	public class RoofProvider : IValueProvider<Document, List<Element>>
	{
		/// <summary>
		/// The Provide.
		/// </summary>
		/// <param name="doc">The doc<see cref="Document"/>.</param>
		/// <returns>The <see cref="List{Element}"/>.</returns>
		public List<Element> Provide(Document doc)
		{
			// Returns every element in the roofs category of the document.
			return CollectorUtils.GetElementsOfCategory(doc, BuiltInCategory.OST_Roofs);
		}
	}
}
