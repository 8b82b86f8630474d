/*
 * Pairs a wall's element id, kept as a plain integer, with one of its ends; GetWall rebuilds the
 * ElementId from that integer to find the wall in a given document.
 */
using MeldaBex.Revit.Extentions.BID.WallJoins.Enums;
using Autodesk.Revit.DB;

namespace MeldaBex.Revit.Extentions.BID.WallJoins
{
    public class IdWallEndType
    {
        public int IdInt;
        public WallEndType EndType;

        public IdWallEndType()
        {

        }
        public IdWallEndType(ElementId id, WallEndType endType)
        {
            IdInt = id.IntegerValue;
            EndType = endType;
        }

        public Wall GetWall(Document doc)
        {
            return MeldaBex.Revit.Extentions.BID.WallJoins.WallUtilities.GetWall(new ElementId(IdInt), doc);
        }
      
    }
}
