/*
 * Stores a wall's split information on the wall itself through Revit extensible storage, and reads
 * it back. Writing looks up the schema by its GUID, builds it with two fields when it is missing,
 * and sets an entity holding a version number and the split dictionary serialized as XML. Reading
 * finds the schema by name and turns that XML back into a WallSplitPersitInformation. The field
 * names used when writing and reading must stay the same, or stored data can no longer be read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using MeldaBex.ElementUtils.ExtensibleStorageUtils;
using MeldaBex.Repository;
using Autodesk.Revit.UI;
using MeldaBex.Revit.Extentions.BID.WallJoins;
using MeldaBex.Utilities.SerializationUtils;
using MeldaBex.Revit.Extentions.BID.WallJoins.Enums;
using MeldaBex.Geometry;
using MeldaBex.Utilities;

namespace MeldaBex.Revit.Extentions.BID.WallSplits
{
    public class WallSplitPersistance
    {

        #region Public Methods 
        public static void SetWallSplitsInformation(Wall wall, WallSplitPersitInformation information)
        {
            SetSchemaEntity(wall, information);
        }

        /// <summary>
        /// Returns null when no schema is found or the wall carries no valid entity of it, so
        /// callers get either a filled object or null, never an empty one.
        /// </summary>
        public static WallSplitPersitInformation GetWallSplitsInformation(Wall wall)
        {
            WallSplitPersitInformation info = new WallSplitPersitInformation();
            Schema schema = SchemaUtils.GetSchemaByNameAndValidEntityByElements(WallSplitsGlobalParameters.SchemaName, new List<Element>() { wall });

            if (schema != null)
            {
                Entity entity = wall.GetEntity(schema);
                if (entity.IsValid())
                {
                    info.SchemaVersion = entity.Get<double>("SchemaVersion", DisplayUnitType.DUT_GENERAL);
                    info.WallEndsSplits = Serializer.DeserializeXml(entity.Get<string>("WallEndsSplits"), typeof(SerializableDictionary<WallEndType, WallSplitPersitInfo>)) as SerializableDictionary<WallEndType, WallSplitPersitInfo>;
                    return info; 
                }
            }
            return null;
        }

        /// <summary>
        /// Any exception while finding or removing the entity is caught and dropped, so a wall with
        /// nothing stored is left as it is and no error reaches the caller.
        /// </summary>
        public static void DeleteWallSplitsInformation(Wall wall)
        {
            try
            {
                Schema schema = SchemaUtils.GetSchemaByNameAndValidEntityByElements(WallSplitsGlobalParameters.SchemaName, new List<Element>() { wall });
                if (schema != null)
                {
                    wall.DeleteEntity(schema);
                }
            }
            catch
            {

            }
        }
        #endregion 
        #region Private Methods

        /// <summary>
        /// Setting the entity replaces any earlier entity of the same schema on the wall, so each
        /// call overwrites the whole stored dictionary; as a change to the element, it needs an
        /// open transaction.
        /// </summary>
        public static void SetSchemaEntity(Wall wall, WallSplitPersitInformation information)
        {
            Schema schema = WallSplitPersistance.CreateAccesSchema(WallSplitsGlobalParameters.SchemaName, new Guid(WallSplitsGlobalParameters.SchemaGuid),information);

            if (schema != null)
            {
                Entity newSchemaInformationEntity = new Entity(schema); 
                newSchemaInformationEntity.Set<double>("SchemaVersion", information.SchemaVersion, DisplayUnitType.DUT_GENERAL);
                newSchemaInformationEntity.Set<string>("WallEndsSplits", Serializer.SerializeXml(information.WallEndsSplits));

                wall.SetEntity(newSchemaInformationEntity);
            }

        }

        /// <summary>
        /// Reuses a schema already registered under the GUID, so the builder runs only when none
        /// exists yet.
        /// </summary>
        public static Schema CreateAccesSchema(string schemaName, Guid guid, WallSplitPersitInformation information)
        {
            Schema schema = Schema.Lookup(guid);
            if (schema == null)
            {
                schema = CreateSchema(schemaName, guid, information); 
            }

            return schema;

        }

        public static Schema CreateSchema(string SchemaName, Guid guid, WallSplitPersitInformation information)
        {
            SchemaBuilder schemaBldr = new SchemaBuilder(guid);
            schemaBldr.SetReadAccessLevel(AccessLevel.Public);
            schemaBldr.SetWriteAccessLevel(AccessLevel.Public);
            schemaBldr.SetVendorId("NORSATIA");

            // A double field with a unit type must be read and written with a display unit, which
            // is why both the set and get calls pass DUT_GENERAL.
            schemaBldr.AddSimpleField("SchemaVersion", typeof(double)).SetUnitType(UnitType.UT_Number);
            schemaBldr.AddSimpleField("WallEndsSplits", typeof(string));
 
            schemaBldr.SetSchemaName(SchemaName);
            return schemaBldr.Finish();
        }


        #endregion 
    }
}
