using Autodesk.Revit.DB;

namespace MeldaBex.ElementUtils
{
    public static class DocumentUtils
    {
        /// <summary>Deletes the element (and what it hosts) from its document; needs an open transaction.</summary>
        public static void DeleteElement(Element element)
        {
            DeleteElement(element.Document, element);
        }

        public static void DeleteElement(Document doc, Element element)
        {
            doc.Delete(element.Id);
        }
    }
}
