using Autodesk.Revit.DB;

namespace MeldaBex.ElementUtils
{
    public static class ElementInfoUtils
    {
        /// <summary>The element's type, or null for a null element or one without a type.</summary>
        public static Element GetElementType(Element element)
        {
            return element?.Document.GetElement(element.GetTypeId());
        }

        public static Element GetObjectTypeAsElement(Element element)
        {
            return GetElementType(element);
        }

        /// <summary>Category, family and type names joined by ":"; elements of one type give the same text.</summary>
        public static string GetElementUniqueSpecificIdByFamilyNameAndCategory(Element element)
        {
            Element type = GetElementType(element);
            string family = (type as FamilySymbol)?.FamilyName ?? "";
            return (element.Category?.Name ?? "") + ":" + family + ":" + (type?.Name ?? element.Name);
        }
    }
}
