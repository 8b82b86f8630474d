using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace MeldaBex.ElementUtils
{
    public static class HostObjectUtilities
    {
        public static bool IsCurtainWall(Wall wall)
        {
            return IsCurtainWall(wall.WallType);
        }

        public static bool IsCurtainWall(HostObjAttributes hostType)
        {
            return hostType is WallType wallType && wallType.Kind == WallKind.Curtain;
        }

        /// <summary>Towards a wall's exterior; up for floors and roofs.</summary>
        public static XYZ GetHostObjectNormal(HostObject host)
        {
            return host is Wall wall ? wall.Orientation : XYZ.BasisZ;
        }

        public static XYZ GetHostObjectBottomToTopVector(HostObject host)
        {
            return XYZ.BasisZ;
        }

        public static HostObjAttributes GetHostObjectType(HostObject host)
        {
            return host.Document.GetElement(host.GetTypeId()) as HostObjAttributes;
        }

        /// <summary>A point on the host's top face: the middle of its box in plan, at its top.</summary>
        public static XYZ GetHostObjectOrigin(HostObject host)
        {
            BoundingBoxXYZ box = host.get_BoundingBox(null);
            return new XYZ((box.Min.X + box.Max.X) / 2, (box.Min.Y + box.Max.Y) / 2, box.Max.Z);
        }

        /// <summary>The direction framing runs in across a floor or roof: along the project's X axis.</summary>
        public static XYZ GetHostObjectStartToEndDirectionFraming(HostObject host)
        {
            return XYZ.BasisX;
        }

        /// <summary>
        /// The cylindrical face of a solid made by extruding the arc and its chord along the arc's
        /// normal, from 500 ft below the arc to 500 ft above it; null for no arc.
        /// </summary>
        public static CylindricalFace GetCylindricalFaceOnArc(Arc arc)
        {
            if (arc == null)
            {
                return null;
            }
            Curve lowered = arc.CreateTransformed(Transform.CreateTranslation(arc.Normal * -500));
            CurveLoop loop = new CurveLoop();
            loop.Append(lowered);
            loop.Append(Line.CreateBound(lowered.GetEndPoint(1), lowered.GetEndPoint(0)));
            Solid solid = GeometryCreationUtilities.CreateExtrusionGeometry(new List<CurveLoop> { loop }, arc.Normal, 1000);
            return solid.Faces.OfType<CylindricalFace>().FirstOrDefault();
        }

        public static bool IsExteriorWallType(HostObjAttributes hostType)
        {
            return WallFunction(hostType) == 1;
        }

        public static bool IsInteriorWallType(HostObjAttributes hostType)
        {
            return WallFunction(hostType) == 0;
        }

        /// <summary>The type's Function (0 interior, 1 exterior, ...), or -1 when it has none.</summary>
        private static int WallFunction(HostObjAttributes hostType)
        {
            return ParameterUtils.GetParameterValueAsInteger(hostType.GetParameter(BuiltInParameter.FUNCTION_PARAM), -1);
        }
    }
}
