/*
 * Delegates the volume test to ElementUtils.VolumeUtils.IsNonZeroVolume, turning any exception it
 * throws into a rejection.
 */
using MeldaBex.CommonControls.Filtering.Interfaces;
using Autodesk.Revit.DB;

namespace MeldaBex.CommonControls.Filtering.Implementations.Filters.ElementFilters
{
    public class IsNonZeroVolumeFilter : IFilter<Element>
    {
        public string Guid { get; set; }

        public string Name { get; set; }

        public bool Belongs(Element item)
        {
            try
            {
                return ElementUtils.VolumeUtils.IsNonZeroVolume(item);
            }
            catch
            {
            }
            // Reached only when the call above throws.
            return false;
        }
    }
}
