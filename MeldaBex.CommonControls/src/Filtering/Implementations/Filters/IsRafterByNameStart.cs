/*
 * Accepts family instances whose family name contains "rafter" in any letter case, anywhere in the
 * name, not only at its start.
 */
using MeldaBex.CommonControls.Filtering.Interfaces;
using Autodesk.Revit.DB;

namespace MeldaBex.CommonControls.Filtering.Implementations.Filters
{
    public class IsRafterByNameStart : IFilter<Element>
    {
        public string Guid { get; set; }

        public string Name { get; set; }

        public bool Belongs(Element item)
        {
            try
            {
                // A null symbol or family name throws, which the catch turns into false.
                return (item is FamilyInstance && (item as FamilyInstance).Symbol.FamilyName.ToLower().Contains("rafter"));
            }
            catch
            {
            }
            return false;
        }
    }
}
