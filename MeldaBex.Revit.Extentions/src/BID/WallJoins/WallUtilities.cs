using Autodesk.Revit.DB;
using MeldaBex.Revit.Extentions.BID.WallJoins.Enums;

namespace MeldaBex.Revit.Extentions.BID.WallJoins
{
    public static class WallUtilities
    {
        /// <summary>Null when there is no wall with that id (for example, it was deleted).</summary>
        public static Wall GetWall(ElementId id, Document doc)
        {
            return doc.GetElement(id) as Wall;
        }

        /// <summary>Null when there is no wall with that unique id.</summary>
        public static Wall GetWall(string uniqueId, Document doc)
        {
            return string.IsNullOrWhiteSpace(uniqueId) ? null : doc.GetElement(uniqueId) as Wall;
        }

        /// <summary>Midlle is no end of the wall, so nothing changes for it.</summary>
        public static void AllowWallJoinAtEnd(Wall wall, WallEndType endType)
        {
            if (endType != WallEndType.Midlle)
            {
                WallUtils.AllowWallJoinAtEnd(wall, (int)endType);
            }
        }

        public static void DisallowWallJoinAtEnd(Wall wall, WallEndType endType)
        {
            if (endType != WallEndType.Midlle)
            {
                WallUtils.DisallowWallJoinAtEnd(wall, (int)endType);
            }
        }

        /// <summary>
        /// Moves the end (0 or 1) of the location curve inward along the curve by the distance and
        /// returns the new end point; null when the wall has no location curve or would vanish.
        /// Needs an open transaction.
        /// </summary>
        public static XYZ MakeWallShorter(Wall wall, int end, double distFeet, Document doc)
        {
            return MoveWallEnd(wall, end, -distFeet);
        }

        /// <summary>Like MakeWallShorter, outward along the curve.</summary>
        public static XYZ MakeWallLonger(Wall wall, int end, double distFeet, Document doc)
        {
            return MoveWallEnd(wall, end, distFeet);
        }

        /// <summary>
        /// The curve's parameters run at a constant rate along lines and arcs, so the end parameter
        /// moves by the distance times the parameter span per length.
        /// </summary>
        private static XYZ MoveWallEnd(Wall wall, int end, double outward)
        {
            if (!(wall.Location is LocationCurve lc) || (end != 0 && end != 1))
            {
                return null;
            }
            Curve curve = lc.Curve;
            double p0 = curve.GetEndParameter(0), p1 = curve.GetEndParameter(1);
            double shift = outward * (p1 - p0) / curve.Length;
            if (end == 0) p0 -= shift; else p1 += shift;
            if ((p1 - p0) * (curve.GetEndParameter(1) - curve.GetEndParameter(0)) <= 0)
            {
                return null;
            }
            Curve moved = curve.Clone();
            moved.MakeBound(p0, p1);
            lc.Curve = moved;
            return moved.GetEndPoint(end);
        }

        /// <summary>Null when the wall has no location curve or the index is no end.</summary>
        public static XYZ GetWallEndPoint(Wall wall, int end)
        {
            if (wall != null && wall.Location is LocationCurve lc && (end == 0 || end == 1))
            {
                return lc.Curve.GetEndPoint(end);
            }
            return null;
        }

        /// <summary>
        /// A copy running far past both ends: a line by 1000 ft each way, an arc round to nearly the
        /// whole circle.
        /// </summary>
        public static Curve LengthenCurve(Curve curve, Document doc)
        {
            double p0 = curve.GetEndParameter(0), p1 = curve.GetEndParameter(1);
            double extension = curve is Arc ? (2 * System.Math.PI - (p1 - p0)) * 0.49 : 1000;
            Curve longer = curve.Clone();
            longer.MakeBound(p0 - extension, p1 + extension);
            return longer;
        }

        public static Curve MakeCurveUnbound(Curve curve, Document doc)
        {
            Curve unbound = curve.Clone();
            unbound.MakeUnbound();
            return unbound;
        }

        /// <summary>The planes of the wall's exterior (p0) and interior (p1) side faces.</summary>
        public static void GetWallSideFacesPlanes(Wall wall, out Plane p0, out Plane p1)
        {
            p0 = SideFacePlane(wall, ShellLayerType.Exterior);
            p1 = SideFacePlane(wall, ShellLayerType.Interior);
        }

        private static Plane SideFacePlane(Wall wall, ShellLayerType side)
        {
            PlanarFace face = wall.GetGeometryObjectFromReference(HostObjectUtils.GetSideFaces(wall, side)[0]) as PlanarFace;
            return Plane.CreateByNormalAndOrigin(face.FaceNormal, face.Origin);
        }
    }
}
