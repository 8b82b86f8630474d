using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using MeldaBex.Revit.Extentions.BID.WallJoins.Enums;
using MeldaBex.Revit.Extentions.Common.Controls.Modify2MenuCommands;

namespace MeldaBex.Revit.Extentions.BID.WallJoins
{
    /// <summary>
    /// One disjoined end of a wall: whether it was shortened or lengthened, by which gap, the wall
    /// ends it was joined to, and the end point it had while joined. Serialized as XML, so the point
    /// is kept as three numbers.
    /// </summary>
    public class WallEndInformation
    {
        public WallEndType EndType;
        public bool Shortened;
        public bool Lengthened;
        public double GapDistance;
        public List<IdWallEndType> JoinsTo = new List<IdWallEndType>();
        public double OriginalX;
        public double OriginalY;
        public double OriginalZ;

        public WallEndInformation()
        {
        }

        public WallEndInformation(WallEndType endType, XYZ originalPoint)
        {
            EndType = endType;
            if (originalPoint != null)
            {
                OriginalX = originalPoint.X;
                OriginalY = originalPoint.Y;
                OriginalZ = originalPoint.Z;
            }
        }

        /// <summary>
        /// True when this end is shortened and one of the wall ends it was joined to is stored as
        /// shortened too.
        /// </summary>
        public bool IsShorthenedAndConnectingShorthenedToo(Document doc)
        {
            if (!Shortened)
            {
                return false;
            }
            foreach (var j in JoinsTo)
            {
                var w = j.GetWall(doc);
                var info = w == null ? null : WallJoinsPersistance.GetWallJoinInformation(w);
                if (info != null && info.wallEnds != null && info.wallEnds.ContainsKey(j.EndType) && info.wallEnds[j.EndType].Shortened)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Puts the wall's end back at the point it had while joined; the other end stays. An arc
        /// keeps its circle. Needs an open transaction.
        /// </summary>
        public void RestoreOriginal(ElementId wallId, UIApplication uiApp, WallEndType endType)
        {
            Wall wall = WallUtilities.GetWall(wallId, uiApp.ActiveUIDocument.Document);
            if (wall == null || endType == WallEndType.Midlle || !(wall.Location is LocationCurve lc))
            {
                return;
            }
            XYZ original = new XYZ(OriginalX, OriginalY, OriginalZ);
            XYZ start = endType == WallEndType.Start ? original : lc.Curve.GetEndPoint(0);
            XYZ end = endType == WallEndType.End ? original : lc.Curve.GetEndPoint(1);
            lc.Curve = lc.Curve is Line ? (Curve)Line.CreateBound(start, end) : Arc.Create(start, end, lc.Curve.Evaluate(0.5, true));
        }
    }
}
