/*
 * Two filters over composition filters: the empty variant accepts every element, while the other
 * passes an element only when all of its child composition filters accept it.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using MeldaBex.CommonControls.Filtering.Interfaces;

namespace MeldaBex.CommonControls.Filtering.Implementations
{
    public class MultiCompositeElementFilterEmpty : IMultiCompositionFilter<Element>
    {
        public string Name { get; set; }

        public string Guid { get; set; }

        /// <summary>
        /// Null unless set; Belongs here never reads it.
        /// </summary>
        public List<ICompositionFilter<Element>> Filters { get; set; }

        public bool Belongs(Element item)
        {
            return true;
        }
    }

    public class MultiCompositeElementFilter : IMultiCompositionFilter<Element>
    {
        public string Name { get; set; }

        public string Guid { get; set; }

        public List<ICompositionFilter<Element>> Filters { get; set; } = new List<ICompositionFilter<Element>>();

        public bool Belongs(Element item)
        {
            // Stops at the first rejecting child; an empty list accepts every element.
            return Filters.All(f => f.Belongs(item));
        }
    }
}
