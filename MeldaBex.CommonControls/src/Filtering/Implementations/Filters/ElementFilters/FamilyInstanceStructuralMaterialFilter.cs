/*
 * Accepts family instances whose structural material type equals the one fixed at construction,
 * and rejects other elements or any that throw while being read.
 */
using MeldaBex.CommonControls.Filtering.Interfaces;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace MeldaBex.CommonControls.Filtering.Implementations.Filters.ElementFilters
{
    public class FamilyInstanceStructuralMaterialFilter : IFilter<Element>
    {
        StructuralMaterialType _materialType;
        public string Guid { get; set; }

        public string Name { get; set; }

        public FamilyInstanceStructuralMaterialFilter(StructuralMaterialType materialType)
        {
            _materialType = materialType;
        }

        public bool Belongs(Element item)
        {
            try
            {
                // Elements that are not family instances short-circuit to false before
                // StructuralMaterialType is read.
                return item is FamilyInstance && (item as FamilyInstance).StructuralMaterialType == _materialType;
            }
            catch
            {
            }
            return false;
        }
    }
}
