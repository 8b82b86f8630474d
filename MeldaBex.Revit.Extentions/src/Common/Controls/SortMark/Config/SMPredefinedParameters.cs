using Ac.Mui;
using Autodesk.Revit.DB;

namespace MeldaBex.Revit.Extentions.Common.Controls.SortMark.Config
{
    /// <summary>
    /// The parameter written to, and the parameters SortMark works out itself (positions, levels,
    /// rooms, model lines) or always offers.
    /// </summary>
    public class SMPredefinedParameters
    {
        public SMParameter ParameterSortMark { get; set; } = new SMParameter
        {
            Type = SMParameter.ParameterType.Parameter,
            Source = SMParameter.ParameterSource.Instance,
            StorageType = SMParameter.ParameterStorageType.String,
            DisplayType = SMParameter.ParameterStorageType.String,
            InternalName = "(Result parameter name)",
            UseDefaultName = true,
        };

        public SMParameter ParameterStructuralMaterialType { get; set; } = new SMParameter
        {
            Type = SMParameter.ParameterType.BuildInParameter,
            Source = SMParameter.ParameterSource.Instance,
            StorageType = SMParameter.ParameterStorageType.Integer,
            DisplayType = SMParameter.ParameterStorageType.Integer,
            InternalName = BuiltInParameter.STRUCTURAL_MATERIAL_TYPE.ToString(),
            DisplayName = Localization.GetString("SortMark_ParameterPrefix_Instance", "Instance") + ": " + Localization.GetString("SortMark_StructuralMaterial", "Structural Material"),
            UseDefaultName = true,
        };

        public SMParameter ParameterPositionX { get; set; } = Calculated("PositionX", "Position X", SMParameter.ParameterStorageType.String);
        public SMParameter ParameterPositionMinusX { get; set; } = Calculated("PositionMinusX", "Position -X", SMParameter.ParameterStorageType.String);
        public SMParameter ParameterPositionY { get; set; } = Calculated("PositionY", "Position Y", SMParameter.ParameterStorageType.String);
        public SMParameter ParameterPositionMinusY { get; set; } = Calculated("PositionMinusY", "Position -Y", SMParameter.ParameterStorageType.String);
        public SMParameter ParameterPositionZ { get; set; } = Calculated("PositionZ", "Position Z", SMParameter.ParameterStorageType.String);
        public SMParameter ParameterPositionMinusZ { get; set; } = Calculated("PositionMinusZ", "Position -Z", SMParameter.ParameterStorageType.String);
        public SMParameter ParameterByModelLines { get; set; } = Calculated("ByModelLines", "Model Lines", SMParameter.ParameterStorageType.String);
        public SMParameter ParameterHostLevel { get; set; } = Calculated("HostLevel", "Host Level", SMParameter.ParameterStorageType.String);
        public SMParameter ParameterLevelName { get; set; } = Calculated("LevelName", "Level Name", SMParameter.ParameterStorageType.String);
        public SMParameter ParameterLevelNumber { get; set; } = Calculated("LevelNumber", "Level Number", SMParameter.ParameterStorageType.Integer);
        public SMParameter ParameterLevelElevation { get; set; } = Calculated("LevelElevation", "Level Elevation", SMParameter.ParameterStorageType.Double);
        public SMParameter ParameterElementUniqueId { get; set; } = Calculated("ElementUniqueId", "Unique Id", SMParameter.ParameterStorageType.String);
        public SMParameter ParameterRoomNumber { get; set; } = Calculated("RoomNumber", "Room Number", SMParameter.ParameterStorageType.String);
        public SMParameter ParameterRoomName { get; set; } = Calculated("RoomName", "Room Name", SMParameter.ParameterStorageType.String);
        public SMParameter ParameterRoomId { get; set; } = Calculated("RoomId", "Room Id", SMParameter.ParameterStorageType.String);
        public SMParameter ParameterFromRoomNumber { get; set; } = Calculated("FromRoomNumber", "From Room Number", SMParameter.ParameterStorageType.String);
        public SMParameter ParameterFromRoomName { get; set; } = Calculated("FromRoomName", "From Room Name", SMParameter.ParameterStorageType.String);
        public SMParameter ParameterToRoomNumber { get; set; } = Calculated("ToRoomNumber", "To Room Number", SMParameter.ParameterStorageType.String);
        public SMParameter ParameterToRoomName { get; set; } = Calculated("ToRoomName", "To Room Name", SMParameter.ParameterStorageType.String);

        /// <summary>Read from the element itself and always there, so it is never dropped as missing.</summary>
        private static SMParameter Calculated(string name, string displayName, SMParameter.ParameterStorageType storageType)
        {
            return new SMParameter
            {
                Type = SMParameter.ParameterType.Calculated,
                Source = SMParameter.ParameterSource.Instance,
                StorageType = storageType,
                DisplayType = storageType,
                InternalName = name,
                DisplayName = Localization.GetString("SortMark_Calculated_" + name, displayName),
                Exists = true,
            };
        }
    }
}
