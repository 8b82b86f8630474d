using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace MeldaBex.ElementUtils
{
    /// <summary>
    /// Parameter lookups and values. Every member takes a null element or parameter and answers
    /// with null, the default or false.
    /// </summary>
    public static class ParameterUtils
    {
        public static Parameter GetParameter(this Element element, BuiltInParameter builtInParameter)
        {
            return element?.get_Parameter(builtInParameter);
        }

        public static Parameter GetParameter(this Element element, string parameterName)
        {
            return element?.LookupParameter(parameterName);
        }

        /// <summary>The instance parameter, else the parameter of the element's type.</summary>
        public static Parameter GetParameter_InstanceOrType(this Element element, string parameterName)
        {
            return GetParameter(element, parameterName) ?? GetParameter(ElementInfoUtils.GetElementType(element), parameterName);
        }

        /// <summary>The parameter of that name that is shared (isShared) or a project/built-in one (not isShared).</summary>
        public static Parameter GetParameterProjectOrShared(Element element, string parameterName, bool isShared)
        {
            return element?.GetParameters(parameterName).FirstOrDefault(p => p.IsShared == isShared);
        }

        public static List<Parameter> ParametersSet(this Element element)
        {
            return element.Parameters.Cast<Parameter>().ToList();
        }

        public static int GetParameterValueAsInteger(Parameter parameter, int defaultValue)
        {
            return parameter != null && parameter.HasValue && parameter.StorageType == StorageType.Integer ? parameter.AsInteger() : defaultValue;
        }

        /// <summary>The value in internal units; 0 when there is none.</summary>
        public static double GetParameterValueAsDoubleNotNullable(Parameter parameter)
        {
            return parameter != null && parameter.StorageType == StorageType.Double ? parameter.AsDouble() : 0;
        }

        public static string GetParameterValueAsValueStringNotNullable(Parameter parameter, string defaultValue)
        {
            return parameter?.AsValueString() ?? defaultValue;
        }

        public static string GetParameterValueAsStringNotNullable(Parameter parameter, string defaultValue)
        {
            return parameter?.AsString() ?? defaultValue;
        }

        /// <summary>Text as stored for a text parameter, the value as shown for any other.</summary>
        public static string GetParameterValueString(this Element element, string parameterName)
        {
            return ValueString(GetParameter(element, parameterName));
        }

        public static string GetParameterValueString(this Element element, BuiltInParameter builtInParameter)
        {
            return ValueString(GetParameter(element, builtInParameter));
        }

        private static string ValueString(Parameter parameter)
        {
            if (parameter == null)
            {
                return null;
            }
            return parameter.StorageType == StorageType.String ? parameter.AsString() : parameter.AsValueString();
        }

        /// <summary>
        /// Sets the value converted to the parameter's storage type (numbers in internal units);
        /// false for a missing or read-only parameter.
        /// </summary>
        public static bool SetParameterValue(Parameter parameter, object value)
        {
            if (parameter == null || parameter.IsReadOnly)
            {
                return false;
            }
            switch (parameter.StorageType)
            {
                case StorageType.String:
                    return parameter.Set(Convert.ToString(value));
                case StorageType.Double:
                    return parameter.Set(Convert.ToDouble(value));
                case StorageType.Integer:
                    return parameter.Set(Convert.ToInt32(value));
                case StorageType.ElementId:
                    return parameter.Set(value as ElementId ?? new ElementId(Convert.ToInt32(value)));
                default:
                    return false;
            }
        }

        /// <summary>Sets the element's parameter of that name; true only when its value changed.</summary>
        public static bool SetParameterValue(Element element, string parameterName, object value)
        {
            Parameter parameter = GetParameter(element, parameterName);
            if (parameter == null)
            {
                return false;
            }
            object before = RawValue(parameter);
            return SetParameterValue(parameter, value) && !Equals(before, RawValue(parameter));
        }

        /// <summary>Section width: the "b" parameter of the instance or its type, in internal units; 0 when there is none.</summary>
        public static double GetB(this Element element)
        {
            return GetParameterValueAsDoubleNotNullable(GetParameter_InstanceOrType(element, "b"));
        }

        /// <summary>Section depth: the "d" parameter of the instance or its type, in internal units; 0 when there is none.</summary>
        public static double GetBeamD(this Element element)
        {
            return GetParameterValueAsDoubleNotNullable(GetParameter_InstanceOrType(element, "d"));
        }

        private static object RawValue(Parameter parameter)
        {
            switch (parameter.StorageType)
            {
                case StorageType.String: return parameter.AsString();
                case StorageType.Double: return parameter.AsDouble();
                case StorageType.Integer: return parameter.AsInteger();
                case StorageType.ElementId: return parameter.AsElementId().IntegerValue;
                default: return null;
            }
        }
    }
}
