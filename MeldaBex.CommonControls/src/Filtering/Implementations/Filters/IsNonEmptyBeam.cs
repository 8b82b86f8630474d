/*
 * Wraps the selection filter that ElementUtils.BeamSelection builds for a structural material, and
 * answers Belongs with that filter's AllowElement result.
 */
using MeldaBex.CommonControls.Filtering.Interfaces;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace MeldaBex.CommonControls.Filtering.Implementations.Filters
{
    public class IsNonEmptyBeam : IFilter<Element>
    {
        Autodesk.Revit.UI.Selection.ISelectionFilter _beamSelectionFilter;
        public string Guid { get; set; }

        public string Name { get; set; }

        public IsNonEmptyBeam(StructuralMaterialType materialType)
        {
            // The selection filter is built once here and reused for every Belongs call.
            _beamSelectionFilter = ElementUtils.BeamSelection.NonEmptyBeamSelectionFilter(materialType);
        }
        public bool Belongs(Element item)
        {
            try
            {
                // Exceptions from AllowElement are swallowed, and the element is rejected.
                return _beamSelectionFilter.AllowElement(item);
            }
            catch
            {
            }
            return false;
        }
    }
}
