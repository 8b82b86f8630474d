using Autodesk.Revit.DB;
using MeldaBex.ElementUtils;

namespace MeldaBex.ElementExtentions.StorageClasses.CNC
{
    public static class CNCElementCollection
    {
        /// <summary>The element's "CNC Part Name", or its id when that is empty.</summary>
        public static string GetCNCPartNameOrId(Element element)
        {
            return ValueOrId(element, "CNC Part Name");
        }

        /// <summary>The element's "CNC Part Number", or its id when that is empty.</summary>
        public static string GetCNCPartNumberOrId(Element element)
        {
            return ValueOrId(element, "CNC Part Number");
        }

        private static string ValueOrId(Element element, string parameterName)
        {
            string value = element.GetParameterValueString(parameterName);
            return string.IsNullOrEmpty(value) ? element.Id.IntegerValue.ToString() : value;
        }
    }
}
