using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using MeldaBex.ElementUtils.ExtensibleStorageUtils;
using MeldaBex.Revit.Extentions.BID.WallJoins;
using MeldaBex.Revit.Extentions.BID.WallJoins.Enums;
using MeldaBex.Utilities.SerializationUtils;

namespace MeldaBex.Revit.Extentions.Common.Controls.Modify2MenuCommands
{
    /// <summary>
    /// Keeps a wall's WallEnds in Extensible Storage the way WallSplitPersistance keeps split data:
    /// a version number and the XML of the end records. The wall's id and location curve are not
    /// stored; they are the wall's own when the record is read.
    /// </summary>
    public static class WallJoinsPersistance
    {
        public const string SchemaName = "MeldaBex_WallJoinsSchema";
        public static string SchemaGuid = "7C1E5A3D-2B4F-4E6A-9D8C-3F1B2A5E7D90";

        /// <summary>Null when the wall holds no record.</summary>
        public static WallEnds GetWallJoinInformation(Wall wall)
        {
            Schema schema = SchemaUtils.GetSchemaByNameAndValidEntityByElements(SchemaName, new List<Element>() { wall });
            if (schema != null)
            {
                Entity entity = wall.GetEntity(schema);
                if (entity.IsValid())
                {
                    WallEnds wallEnds = new WallEnds(wall);
                    wallEnds.Ver = entity.Get<double>("SchemaVersion", DisplayUnitType.DUT_GENERAL);
                    wallEnds.wallEnds = Serializer.DeserializeXml(entity.Get<string>("WallEnds"), typeof(SerializableDictionary<WallEndType, WallEndInformation>)) as SerializableDictionary<WallEndType, WallEndInformation>;
                    return wallEnds;
                }
            }
            return null;
        }

        /// <summary>Replaces the wall's record; needs an open transaction.</summary>
        public static void SetWallJoinInformation(Wall wall, WallEnds wallEnds)
        {
            Guid guid = new Guid(SchemaGuid);
            Schema schema = Schema.Lookup(guid);
            if (schema == null)
            {
                SchemaBuilder schemaBldr = new SchemaBuilder(guid);
                schemaBldr.SetReadAccessLevel(AccessLevel.Public);
                schemaBldr.SetWriteAccessLevel(AccessLevel.Public);
                schemaBldr.SetVendorId("NORSATIA");
                schemaBldr.AddSimpleField("SchemaVersion", typeof(double)).SetUnitType(UnitType.UT_Number);
                schemaBldr.AddSimpleField("WallEnds", typeof(string));
                schemaBldr.SetSchemaName(SchemaName);
                schema = schemaBldr.Finish();
            }
            Entity entity = new Entity(schema);
            entity.Set<double>("SchemaVersion", wallEnds.Ver, DisplayUnitType.DUT_GENERAL);
            entity.Set<string>("WallEnds", Serializer.SerializeXml(wallEnds.wallEnds ?? new SerializableDictionary<WallEndType, WallEndInformation>()));
            wall.SetEntity(entity);
        }
    }
}
