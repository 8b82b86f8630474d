/*
 * Accepts family instances whose host element's id is in a list given at construction, and rejects
 * every other element.
 */
using System.Collections.Generic;
using System.Linq;
using MeldaBex.CommonControls.Filtering.Interfaces;
using MeldaBex.Utilities;
using Autodesk.Revit.DB;

namespace MeldaBex.CommonControls.Filtering.Implementations.Filters.ElementFilters
{
    public class FamilyInstanceHostIdFilter : IFilter<Element>
    {
        public string Guid { get; set; }

        public string Name { get; set; }

        List<int> _hostIds = new List<int>();

        public FamilyInstanceHostIdFilter(List<int> hostIds)
        {
            // Stored as given, with no check: an empty list rejects every element, and a null one
            // makes Any throw inside the try in Belongs, which also yields false.
            _hostIds = hostIds;
        }

        public bool Belongs(Element item)
        {
            try
            {
                // Instances without a host fail the Host null check before its id is read.
                return item is FamilyInstance && (item as FamilyInstance).Host != null && _hostIds.Any(id => id == (item as FamilyInstance).Host.Id.IntegerValue);
            }
            catch
            {
            }
            return false;
        }
    }
}
