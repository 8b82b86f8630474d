using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using MeldaBex.Geometry;
using MeldaBex.Revit.Extentions.BID.WallJoins.Enums;
using MeldaBex.Revit.Extentions.Common.Controls.Modify2MenuCommands;

namespace MeldaBex.Revit.Extentions.BID.WallJoins
{
    public class WallJoinsManager
    {
        private readonly UIApplication _uiApp;

        public WallJoinsManager(UIApplication uiApp)
        {
            _uiApp = uiApp;
        }

        /// <summary>
        /// Disjoins the wall at one end and moves that end against the walls it was joined to: a
        /// shortened end stops the gap before their nearer side face, a lengthened end runs the gap
        /// past their farther side face. The end's record (operation, gap, the joined wall ends and
        /// the end point it had) goes into the wall's WallEnds; a joined wall whose side the end met
        /// records this end under Midlle. Runs inside the caller's transaction. There is no
        /// per-type configuration in the project, so useTypeConfig is not read; saveInformation
        /// writes the records to the walls.
        /// </summary>
        public void DisallowWallJoinsToOneEnd(Wall wall, double gapDistanceInFeet, WallShorteningType shorteningType, WallEndType endType,
            bool useTypeConfig, bool saveInformation)
        {
            Document doc = _uiApp.ActiveUIDocument.Document;
            LocationCurve lc = LocationUtils.GetLocationCurve(wall);
            if (lc == null || endType == WallEndType.Midlle)
            {
                return;
            }
            int end = (int)endType;
            XYZ endPoint = lc.Curve.GetEndPoint(end);
            XYZ outward = (endPoint - lc.Curve.GetEndPoint(1 - end)).Normalize();
            if (lc.Curve is Line line)
            {
                outward = endType == WallEndType.End ? line.Direction : line.Direction.Negate();
            }
            List<Wall> joined = lc.get_ElementsAtJoin(end).Cast<Element>().OfType<Wall>().ToList();

            WallEndInformation info = new WallEndInformation(endType, endPoint);
            info.Shortened = shorteningType == WallShorteningType.ShorthenOneEnd;
            info.Lengthened = shorteningType == WallShorteningType.LenthenOneEnd;
            List<double> faceDistances = new List<double>();
            foreach (Wall j in joined)
            {
                info.JoinsTo.Add(new IdWallEndType(j.Id, JoinedEndType(j, endPoint)));
                Plane p0, p1;
                WallUtilities.GetWallSideFacesPlanes(j, out p0, out p1);
                foreach (Plane p in new[] { p0, p1 })
                {
                    XYZ hit = IntersectionUtils.LinePlaneIntersection(p.Normal, p.Origin, endPoint, endPoint + outward);
                    if (hit != null) faceDistances.Add((hit - endPoint).DotProduct(outward));
                }
            }

            WallUtilities.DisallowWallJoinAtEnd(wall, endType);
            if (faceDistances.Count > 0)
            {
                double move = info.Shortened ? faceDistances.Min() - gapDistanceInFeet : faceDistances.Max() + gapDistanceInFeet;
                XYZ moved = move < 0 ? WallUtilities.MakeWallShorter(wall, end, -move, doc) : WallUtilities.MakeWallLonger(wall, end, move, doc);
                if (moved != null)
                {
                    info.GapDistance = gapDistanceInFeet;
                }
            }

            if (saveInformation)
            {
                WallEnds wallEnds = WallJoinsPersistance.GetWallJoinInformation(wall) ?? new WallEnds(wall);
                wallEnds.AddWallEndInformation(info);
                WallJoinsPersistance.SetWallJoinInformation(wall, wallEnds);
                foreach (var j in info.JoinsTo.Where(x => x.EndType == WallEndType.Midlle))
                {
                    Wall middleWall = j.GetWall(doc);
                    WallEnds middleEnds = WallJoinsPersistance.GetWallJoinInformation(middleWall) ?? new WallEnds(middleWall);
                    WallEndInformation middle = middleEnds.wallEnds != null && middleEnds.wallEnds.ContainsKey(WallEndType.Midlle)
                        ? middleEnds.wallEnds[WallEndType.Midlle] : new WallEndInformation(WallEndType.Midlle, null);
                    middle.JoinsTo.RemoveAll(x => x.IdInt == wall.Id.IntegerValue && x.EndType == endType);
                    middle.JoinsTo.Add(new IdWallEndType(wall.Id, endType));
                    middleEnds.AddWallEndInformation(middle);
                    WallJoinsPersistance.SetWallJoinInformation(middleWall, middleEnds);
                }
            }
        }

        /// <summary>The joined wall's end at the point, or Midlle when the point is on its side.</summary>
        private static WallEndType JoinedEndType(Wall joinedWall, XYZ point)
        {
            Curve c = LocationUtils.GetLocationCurveCurve(joinedWall);
            XYZ foot = ProjectionUtils.GetPointProjected(c, point);
            if (foot.IsAlmostEqualTo(c.GetEndPoint(0))) return WallEndType.Start;
            if (foot.IsAlmostEqualTo(c.GetEndPoint(1))) return WallEndType.End;
            return WallEndType.Midlle;
        }
    }
}
