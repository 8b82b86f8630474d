using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace MeldaBex.ElementUtils
{
    public static class SelectionUtils
    {
        /// <summary>The selected elements that are still in the document.</summary>
        public static IEnumerable<Element> GetSelectionElements(UIDocument uidoc)
        {
            return uidoc.Selection.GetElementIds().Select(id => uidoc.Document.GetElement(id)).Where(e => e != null).ToList();
        }

        /// <summary>Selects the elements; with replace the selection is only these, else they are added to it.</summary>
        public static void SelectElements(UIDocument uidoc, List<Element> elements, bool replace)
        {
            var ids = replace ? new List<ElementId>() : uidoc.Selection.GetElementIds().ToList();
            ids.AddRange(elements.Select(e => e.Id).Where(id => !ids.Contains(id)));
            uidoc.Selection.SetElementIds(ids);
        }
    }
}
