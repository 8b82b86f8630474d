using Autodesk.Revit.DB;

namespace MeldaBex.ElementUtils
{
    public static class LevelUtils
    {
        /// <summary>The level the element is on, or null.</summary>
        public static Level GetLevel(this Element element)
        {
            return element.Document.GetElement(element.LevelId) as Level;
        }

        /// <summary>The name of the level the element is on, or null.</summary>
        public static string GetLevelName(Element element)
        {
            return GetLevel(element)?.Name;
        }
    }
}
