using Autodesk.Revit.DB;

namespace MeldaBex.Geometry
{
    public static class CurveArrayUtils
    {
        /// <summary>The edge loop with the largest total edge length.</summary>
        public static EdgeArray GetLongestEdgeLoop(this EdgeArrayArray loops)
        {
            EdgeArray longest = null;
            double max = -1;
            foreach (EdgeArray loop in loops)
            {
                double length = 0;
                foreach (Edge e in loop)
                    length += e.ApproximateLength;
                if (length > max)
                {
                    max = length;
                    longest = loop;
                }
            }
            return longest;
        }
    }
}
