using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI.Selection;

namespace MeldaBex.ElementUtils
{
    public static class BeamSelection
    {
        /// <summary>Allows structural framing instances of the material that have solid volume.</summary>
        public static ISelectionFilter NonEmptyBeamSelectionFilter(StructuralMaterialType materialType)
        {
            return new NonEmptyBeamFilter(materialType);
        }

        private class NonEmptyBeamFilter : ISelectionFilter
        {
            private readonly StructuralMaterialType materialType;

            public NonEmptyBeamFilter(StructuralMaterialType materialType)
            {
                this.materialType = materialType;
            }

            public bool AllowElement(Element elem)
            {
                return elem is FamilyInstance beam
                    && beam.Category?.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralFraming
                    && beam.StructuralMaterialType == materialType
                    && VolumeUtils.IsNonZeroVolume(beam);
            }
        }
    }
}
