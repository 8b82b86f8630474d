/*
 * Combines several element filters with a logical OR: an element belongs as soon as any filter in
 * Filters accepts it.
 */
using Autodesk.Revit.DB;
using MeldaBex.CommonControls.Filtering.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace MeldaBex.CommonControls.Filtering.Implementations
{
	public class CompositeElementOrFilter : ICompositionFilter<Element>
	{   

        public string Name
        {
            get;
            set;
        }

        public string Guid
        {
            get;
            set;
        }  

        public bool Belongs(Element item)
        {
            // Any stops at the first accepting filter; an empty Filters list accepts no element,
            // and a null list throws.
            return Filters.Any(f => f.Belongs(item));
        }

        public List<IFilter<Element>> Filters
        {
            get;
            set;
        } = new List<IFilter<Element>>();
    }
}
