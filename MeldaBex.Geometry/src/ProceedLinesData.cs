using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace MeldaBex.Geometry
{
    /// <summary>Orders loose lines into chains in which each line starts where the previous one ends.</summary>
    public class ProceedLinesData
    {
        private readonly List<Line> _lines;

        public ProceedLinesData(List<Line> lines)
        {
            _lines = lines;
        }

        public List<List<Curve>> GetLinesContinuos()
        {
            var chains = new List<List<Curve>>();
            var left = new List<Line>(_lines);
            while (left.Count > 0)
            {
                var chain = new List<Line> { left[0] };
                left.RemoveAt(0);
                while (true)
                {
                    Line next = left.FirstOrDefault(l => l.GetEndPoint(0).IsAlmostEqualTo(chain.Last().GetEndPoint(1)));
                    if (next != null)
                        chain.Add(next);
                    else if ((next = left.FirstOrDefault(l => l.GetEndPoint(1).IsAlmostEqualTo(chain[0].GetEndPoint(0)))) != null)
                        chain.Insert(0, next);
                    else
                        break;
                    left.Remove(next);
                }
                chains.Add(chain.Cast<Curve>().ToList());
            }
            return chains;
        }
    }
}
