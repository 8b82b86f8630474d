/*
 * Combines child element filters with logical AND: an element passes only when every filter in the
 * Filters list accepts it.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using MeldaBex.CommonControls.Filtering.Interfaces;

namespace MeldaBex.CommonControls.Filtering.Implementations
{
    public class CompositeElementAndFilter : ICompositionFilter<Element>
    {
        public string Name { get; set; }

        public string Guid { get; set; }

        public bool Belongs(Element item)
        {
            // All stops at the first rejecting filter; an empty list accepts every element, and a
            // null Filters list throws.
            return Filters.All(f => f.Belongs(item));
        }

        public List<IFilter<Element>> Filters { get; set; } = new List<IFilter<Element>>();
    }
}
