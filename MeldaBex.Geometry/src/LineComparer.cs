/*
 * Lets hashed collections compare Revit lines with LineUtils.AreLinesEqual, and hashes each line
 * by the text of its two end points.
 */
using Autodesk.Revit.DB;
using System.CodeDom;
using System.Collections.Generic;

namespace MeldaBex.Geometry
{
    public class LineComparer : IEqualityComparer<Line>
    {
        public bool Equals(Line x, Line y)
        {
            return LineUtils.AreLinesEqual(x, y);
        }

        public int GetHashCode(Line obj)
        {
            try
            {
                return (CurveUtils.GetEndPoint(obj, 0).ToString() + CurveUtils.GetEndPoint(obj, 1).ToString()).GetHashCode();
            }
            catch { }
            // If reading an end point throws, this falls back to the line object's own hash.
            return obj.GetHashCode();
        }
    }
}
