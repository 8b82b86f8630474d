using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace MeldaBex.ElementUtils
{
    public static class CollectorUtils
    {
        /// <summary>A new list of the category's instances (types are left out).</summary>
        public static List<Element> GetElementsOfCategory(Document doc, BuiltInCategory category)
        {
            return new FilteredElementCollector(doc).OfCategory(category).WhereElementIsNotElementType().ToElements().ToList();
        }

        /// <summary>Null for a null or invalid id, or one not in the document.</summary>
        public static Element GetElement(Document doc, ElementId id)
        {
            return id == null || id == ElementId.InvalidElementId ? null : doc.GetElement(id);
        }

        public static Element GetElement(Document doc, int id)
        {
            return GetElement(doc, new ElementId(id));
        }
    }
}
