using System.IO;
using System.Reflection;
using Autodesk.Revit.DB;
using MeldaBex.Utilities.AppDomainUtils;

namespace MeldaBex.Revit.Extentions.Utilities
{
    /// <summary>
    /// Files in the add-in's program-data folder: the one published in ConfigAppDomain, else the
    /// folder the add-in's assembly is installed in.
    /// </summary>
    public static class ProgramData
    {
        public static string GetFullPath(Assembly assembly, Document document, string fileName)
        {
            string folder = ConfigAppDomain.GetComponentProgramDataForlder();
            if (string.IsNullOrEmpty(folder))
            {
                folder = Path.GetDirectoryName(assembly.Location);
            }
            return Path.Combine(folder, fileName);
        }
    }
}
