/*
 * Writes a value back to a Revit element parameter found by internal name, first on the element
 * and then on its type. The value is converted to match the parameter's storage type before it is
 * set.
 */
using MeldaBex.ElementUtils;
using Microsoft.VisualBasic;
using System;

namespace MeldaBex.Revit.Extentions.Common.Controls.SortMark.Controllers
{
    public class SMParameterWriter
    {

        public static void SetParameterValueFromDBValue(Autodesk.Revit.DB.Element element, Config.SMParameter param, object value)
        {
            var parameter = ParameterUtils.GetParameter(element, param.InternalName);
            if (parameter == null)
            {
                 try
                 {
                     // Errors while resolving the type or reading its parameter are ignored,
                     // leaving the parameter null so nothing is written.
                     parameter = ParameterUtils.GetParameter(ElementInfoUtils.GetObjectTypeAsElement(element), param.InternalName);
                 }
                 catch
                 {
                 } 
            }
            if (parameter != null)
            {
                // A database null clears the parameter through the string overload of Set and
                // skips the storage-type switch.
                if (Information.IsDBNull(value))
                {
                    parameter.Set(Convert.ToString(null));
                    return;
                }
                switch (parameter.StorageType)
                {
                    case Autodesk.Revit.DB.StorageType.String:
                        parameter.Set(Convert.ToString(value));
                        break;
                    case Autodesk.Revit.DB.StorageType.Double:
                        parameter.Set(Convert.ToDouble(value));
                        break;
                    // Convert.ToInt32 rounds halves to even, so 2.5 is stored as 2 and 3.5 as 4.
                    // ElementId and other storage types are not written.
                    case Autodesk.Revit.DB.StorageType.Integer:
                        parameter.Set(Convert.ToInt32(value));
                        break;
                }
            }
        }
    }
}
