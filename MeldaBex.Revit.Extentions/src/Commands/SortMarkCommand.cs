using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using MeldaBex.Global;
using MeldaBex.Revit.Extentions.Common.Controls.SortMark;
using MeldaBex.Revit.Extentions.Utilities;

namespace MeldaBex.Revit.Extentions.Commands
{
    /// <summary>
    /// Sorts and marks every element of the selected elements' category: asks for the text
    /// parameter to write to, then opens the SortMark dialog with the configurations shipped in the
    /// add-in's folder.
    /// </summary>
    public class SortMarkCommand : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            UIApplication uiApp = commandData.Application;
            Document doc = uiApp.ActiveUIDocument.Document;
            Category category = SortMarkCommon.GetCategoryFromSelectedElement(uiApp.ActiveUIDocument);
            if (category == null)
            {
                message = "Select an element of the category to sort and mark.";
                return Result.Failed;
            }
            string parameterName = InstaceTextParametersGetter.GetTextParameter(doc, category, "SortMark",
                Ac.Mui.Localization.GetString("messageSelectParameterToEnterCalculatedValueIn"), 400, 0,
                string.Format(Ac.Mui.Localization.GetString("labelSelectedCategory"), category.Name));
            if (string.IsNullOrWhiteSpace(parameterName))
                return Result.Cancelled;

            List<Element> sortElements = null;
            FormExitCodes exitCode = Common.Controls.SortMark.SortMark.Sort(uiApp, category, parameterName, ref sortElements,
                ProgramData.GetFullPath(typeof(SortMarkCommand).Assembly, doc, ""), null);
            return exitCode == FormExitCodes.CANCEL ? Result.Cancelled : Result.Succeeded;
        }
    }
}
