/*
 * Shared constants for the wall-split storage: the schema name that reads look up, and the GUID
 * string that writes use to find or create the schema.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using MeldaBex.ElementUtils.ExtensibleStorageUtils;
using MeldaBex.Repository;
using Autodesk.Revit.UI;

namespace MeldaBex.Revit.Extentions.BID.WallSplits
{
    public static class WallSplitsGlobalParameters
    {
        public const string SchemaField = "WallSplitsInformation";
        public const string SchemaName = "tools4Revit_WallSplitsSchema";
        public static  string    SchemaGuid = "50FD6FBB-B490-4D92-A9FA-AEA91372C018";
    }
}
