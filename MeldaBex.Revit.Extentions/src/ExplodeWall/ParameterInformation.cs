using Autodesk.Revit.DB;

namespace MeldaBex.Revit.Extentions.ExplodeWall
{
    /// <summary>
    /// A parameter's value at the time it was taken, written back to the parameter of the same name
    /// on another element.
    /// </summary>
    public class ParameterInformation
    {
        public Definition definition;
        private readonly StorageType _storageType;
        private readonly object _value;

        public ParameterInformation(Parameter parameter)
        {
            definition = parameter.Definition;
            _storageType = parameter.StorageType;
            switch (_storageType)
            {
                case StorageType.Double: _value = parameter.AsDouble(); break;
                case StorageType.Integer: _value = parameter.AsInteger(); break;
                case StorageType.ElementId: _value = parameter.AsElementId(); break;
                case StorageType.String: _value = parameter.AsString(); break;
            }
        }

        public void RestoreParameter(Wall wall)
        {
            Restore(wall);
        }

        public void RestoreParameterType(WallType wallType)
        {
            Restore(wallType);
        }

        /// <summary>Elements without such a writable parameter of the same storage are left as they are.</summary>
        private void Restore(Element element)
        {
            Parameter p = element.LookupParameter(definition.Name);
            if (p == null || p.IsReadOnly || p.StorageType != _storageType || _value == null)
            {
                return;
            }
            switch (_storageType)
            {
                case StorageType.Double: p.Set((double)_value); break;
                case StorageType.Integer: p.Set((int)_value); break;
                case StorageType.ElementId: p.Set((ElementId)_value); break;
                case StorageType.String: p.Set((string)_value); break;
            }
        }
    }
}
