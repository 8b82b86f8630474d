using System;
using Autodesk.Revit.DB;

namespace MeldaBex.Geometry
{
    public static class AngleUtils
    {
        /// <summary>Angle from one vector to the other, counterclockwise about the normal, in [0, 2PI).</summary>
        public static double GetAngleOnPlane(XYZ from, XYZ to, XYZ normal)
        {
            return from.AngleOnPlaneTo(to, normal);
        }

        /// <summary>Unsigned angle between the vectors, in [0, PI].</summary>
        public static double GetRealAngle(XYZ v1, XYZ v2)
        {
            return v1.AngleTo(v2);
        }

        /// <summary>Folds an angle of [0, 2PI) into [0, PI].</summary>
        public static double RecalculateAngle(this double angle)
        {
            return angle > Math.PI ? 2 * Math.PI - angle : angle;
        }
    }
}
