namespace MeldaBex.CommonControls.ValueProviders.Implementations.Elements
{
	using System;
	using System.Collections.Generic;
	using MeldaBex.CommonControls.Filtering.Interfaces;
	using MeldaBex.CommonControls.ValueProviders.Interfaces;
	using MeldaBex.ElementUtils;
	using MeldaBex.Utilities;
	using Autodesk.Revit.DB;

	/// <summary>
	/// Defines the <see cref="ElementsProviderWithFiler" />.
	/// </summary>
	public class ElementsProviderWithFiler : IValueProvider<Document, List<Element>>
	{
		/// <summary>
		/// Gets or sets the ElementsProvider.
		/// </summary>
		public IValueProvider<Document, List<Element>> ElementsProvider { get; set; }

		/// <summary>
		/// Gets or sets the MultiElementsFilter.
		/// </summary>
		public IMultiCompositionFilter<Element> MultiElementsFilter { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="ElementsProviderWithFiler"/> class.
		/// </summary>
		/// <param name="elementsProvider">The elementsProvider<see cref="IValueProvider{Document, List{Element}}"/>.</param>
		/// <param name="multiElementsFilter">The multiElementsFilter<see cref="IMultiCompositionFilter{Element}"/>.</param>
		public ElementsProviderWithFiler(IValueProvider<Document, List<Element>> elementsProvider, IMultiCompositionFilter<Element> multiElementsFilter)
		{
			// Both parts are required since Provide uses them without null checks.
			if (elementsProvider == null || multiElementsFilter == null)
			{
				throw new ArgumentNullException();
			}
			ElementsProvider = elementsProvider;
			MultiElementsFilter = multiElementsFilter;
		}

		/// <summary>
		/// The Provide.
		/// </summary>
		/// <param name="doc">The doc<see cref="Document"/>.</param>
		/// <returns>The <see cref="List{Element}"/>.</returns>
		public List<Element> Provide(Document doc)
		{
			// The list from the inner provider is changed in place, so that provider must return a
			// new list each call.
			var elements = ElementsProvider.Provide(doc);
			// A null or empty list is returned as it is, null included.
			if (!CollectionUtils.IsNullOrEmptyIList(elements))
			{
				// Keeps only the elements the composite filter accepts.
				elements.RemoveAll(x => !MultiElementsFilter.Belongs(x));
			}

			return elements;
		}
	}
}
