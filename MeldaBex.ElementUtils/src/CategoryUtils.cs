using Autodesk.Revit.DB;

namespace MeldaBex.ElementUtils
{
    public static class CategoryUtils
    {
        public static BuiltInCategory GetBuiltInCategory(Category category)
        {
            return (BuiltInCategory)category.Id.IntegerValue;
        }
    }
}
