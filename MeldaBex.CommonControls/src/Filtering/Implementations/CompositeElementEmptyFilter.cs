/*
 * Accepts every element whatever its Filters list holds; that list stays null unless set and
 * Belongs never reads it.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using MeldaBex.CommonControls.Filtering.Interfaces;

namespace MeldaBex.CommonControls.Filtering.Implementations
{
    public class CompositeElementEmptyFilter : ICompositionFilter<Element>
    {
        public string Name { get; set; }

        public string Guid { get; set; }

        public List<IFilter<Element>> Filters { get; set; }

        public bool Belongs(Element item)
        {
            return true;
        }
    }
}
