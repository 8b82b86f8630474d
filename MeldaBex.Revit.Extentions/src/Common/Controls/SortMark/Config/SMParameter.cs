using System.Xml.Serialization;
using Autodesk.Revit.DB;

namespace MeldaBex.Revit.Extentions.Common.Controls.SortMark.Config
{
    /// <summary>
    /// One parameter SortMark can read: where it is read from, how it is found and how its value
    /// is stored. Two entries are equal when they have the same ID().
    /// </summary>
    public class SMParameter
    {
        public enum ParameterSource { Instance, Type, Family, Host, HostType, Space, InstanceShared, TypeShared }

        /// <summary>Named apart in XML from Revit's ParameterType, which DefinitionParameterType stores.</summary>
        [XmlType("SMParameterType")]
        public enum ParameterType { Parameter, BuildInParameter, Calculated }

        /// <summary>The first five have Revit's StorageType numbers; Element shows an element id as the element's name.</summary>
        public enum ParameterStorageType { None = 0, Integer = 1, Double = 2, String = 3, ElementId = 4, Element }

        public ParameterType Type { get; set; }

        /// <summary>The parameter's name, or for a built-in parameter the BuiltInParameter member name.</summary>
        public string InternalName { get; set; }

        public string DisplayName { get; set; }

        public ParameterSource Source { get; set; }

        public ParameterStorageType StorageType { get; set; }

        public ParameterStorageType DisplayType { get; set; }

        public Autodesk.Revit.DB.ParameterType DefinitionParameterType { get; set; }

        public UnitType ParameterUnitType { get; set; } = UnitType.UT_Undefined;

        public bool Exists { get; set; }

        /// <summary>The display name is rebuilt from the parameter found on the element.</summary>
        public bool UseDefaultName { get; set; }

        /// <summary>The same text in every session for the same parameter.</summary>
        [XmlIgnore]
        public string FullGuid
        {
            get { return ID(); }
        }

        public string ID()
        {
            return Source + ":" + Type + ":" + InternalName;
        }

        public override bool Equals(object obj)
        {
            return obj is SMParameter other && other.ID() == ID();
        }

        public override int GetHashCode()
        {
            return ID().GetHashCode();
        }

        public static bool operator ==(SMParameter a, SMParameter b)
        {
            return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        }

        public static bool operator !=(SMParameter a, SMParameter b)
        {
            return !(a == b);
        }
    }
}
