using System.Resources;
using Autodesk.Revit.UI;
using MeldaBex.Utilities.AppDomainUtils;

namespace MeldaBex.Revit.Extentions
{
    /// <summary>
    /// The add-in's start, named in MeldaBex.Revit.Extentions.addin. It publishes the product folder
    /// names (the defaults in MeldaBex.Utilities' resources) for the other parts.
    /// </summary>
    public class App : IExternalApplication
    {
        public Result OnStartup(UIControlledApplication application)
        {
            var resources = new ResourceManager("MeldaBex.Utilities.Properties.Resources", typeof(ConfigAppDomain).Assembly);
            ConfigAppDomain.InitAppDomain("", resources.GetString("ApplicationData_Product3I"), resources.GetString("ApplicationData_SubProduct3I"), "");
            return Result.Succeeded;
        }

        public Result OnShutdown(UIControlledApplication application)
        {
            return Result.Succeeded;
        }
    }
}
