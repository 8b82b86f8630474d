using System.Linq;
using Autodesk.Revit.DB;

namespace MeldaBex.ElementUtils
{
    public static class CompoundStructureLayerUtils
    {
        /// <summary>The sum of the type's layer widths; 0 for a type without layers.</summary>
        public static double GetThicknessFromLayers(HostObjAttributes hostType)
        {
            return hostType.GetCompoundStructure()?.GetLayers().Sum(l => l.Width) ?? 0;
        }
    }
}
