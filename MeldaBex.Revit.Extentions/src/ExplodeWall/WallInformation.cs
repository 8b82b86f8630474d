using Autodesk.Revit.DB;

namespace MeldaBex.Revit.Extentions.ExplodeWall
{
    /// <summary>The wall being exploded, with its type.</summary>
    public class WallInformation
    {
        public WallInformation(Wall wall)
        {
            Wall = wall;
            WallType = wall.WallType;
        }

        public Wall Wall { get; }
        public WallType WallType { get; }
    }
}
