using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace MeldaBex.Revit.Extentions.ExplodeWall
{
    public static class GlobalSettings
    {
        /// <summary>
        /// Ids of the built-in parameters that are not copied from the exploded wall to its new walls:
        /// the mark names one element, so copies would repeat it.
        /// </summary>
        public static List<int> DontCopySuchParameters = new List<int>() { (int)BuiltInParameter.ALL_MODEL_MARK };
    }
}
