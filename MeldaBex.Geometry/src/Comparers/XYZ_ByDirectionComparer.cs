using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace MeldaBex.Geometry.Comparers
{
    /// <summary>Orders points ascending by their position along a direction.</summary>
    public class XYZ_ByDirectionComparer : IComparer<XYZ>
    {
        private readonly XYZ _direction;

        public XYZ_ByDirectionComparer(XYZ direction)
        {
            _direction = direction;
        }

        public int Compare(XYZ x, XYZ y)
        {
            return x.DotProduct(_direction).CompareTo(y.DotProduct(_direction));
        }
    }
}
