using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using MeldaBex.Geometry;
using MeldaBex.GeometryAnalyzer.ValueObjects;

namespace MeldaBex.GeometryAnalyzer.Analyzers.Utils
{
    public static class ProfileByVectorsAnalyzer
    {
        /// <summary>
        /// The face's edges split into closed loops in the frame of the position vectors (right
        /// and top): the loop reaching furthest is the contour, the others, with withOpenings,
        /// are the face's openings. Null when the edges make no closed loop.
        /// </summary>
        public static ProfileByVectors GetProfileByVectors(List<Curve> curves, Plane plane, PositionVectors pv, bool withOpenings)
        {
            List<List<Curve>> loops = GroupLoops(curves);
            if (loops.Count == 0)
                return null;
            List<Curve> contour = loops.OrderByDescending(l => Extent(l, pv.Right) + Extent(l, pv.Top)).First();
            var profile = new ProfileByVectors { P = plane, XVector = pv.Right, YVector = pv.Top, ContourLoop = contour };
            if (withOpenings)
            {
                foreach (List<Curve> loop in loops.Where(l => l != contour))
                {
                    List<XYZ> points = loop.Select(c => c.GetEndPoint(0)).ToList();
                    profile.ClosedLoopsOfFace.Add(System.Tuple.Create(new ProfileLoop { Profile = loop }, new LoopPolygon(points, plane.Normal)));
                }
            }
            return profile;
        }

        private static double Extent(List<Curve> loop, XYZ direction)
        {
            List<double> d = loop.SelectMany(c => c.Tessellate()).Select(p => p.DotProduct(direction)).ToList();
            return d.Max() - d.Min();
        }

        /// <summary>Curves chained end to start into closed loops, in loop order; curves that close no loop are left out.</summary>
        private static List<List<Curve>> GroupLoops(List<Curve> curves)
        {
            var loops = new List<List<Curve>>();
            var left = new List<Curve>(curves);
            while (left.Count > 0)
            {
                var loop = new List<Curve> { left[0] };
                left.RemoveAt(0);
                Curve next;
                while ((next = left.Find(c => c.GetEndPoint(0).IsAlmostEqualTo(loop.Last().GetEndPoint(1)))) != null)
                {
                    loop.Add(next);
                    left.Remove(next);
                }
                if (loop.Last().GetEndPoint(1).IsAlmostEqualTo(loop[0].GetEndPoint(0)))
                    loops.Add(loop);
            }
            return loops;
        }
    }
}
