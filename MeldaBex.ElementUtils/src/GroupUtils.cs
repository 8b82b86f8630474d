using Autodesk.Revit.DB;

namespace MeldaBex.ElementUtils
{
    public static class GroupUtils
    {
        /// <summary>The id of the group the element belongs to; InvalidElementId when it is in none.</summary>
        public static ElementId GetGroupID(Element element)
        {
            return element.GroupId;
        }
    }
}
