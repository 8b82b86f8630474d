using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace MeldaBex.Geometry.Comparers
{
    /// <summary>Orders edges ascending by where their middles lie along a direction.</summary>
    public class EdgeByDirectionComparer : IComparer<Edge>
    {
        private readonly XYZ _direction;

        public EdgeByDirectionComparer(XYZ direction, Document doc)
        {
            _direction = direction;
        }

        public int Compare(Edge x, Edge y)
        {
            return x.AsCurve().GetMiddlePointOfCurve().DotProduct(_direction).CompareTo(y.AsCurve().GetMiddlePointOfCurve().DotProduct(_direction));
        }
    }
}
