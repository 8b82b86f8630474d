using Autodesk.Revit.DB;
using MeldaBex.GeometryAnalyzer.Enums;

namespace MeldaBex.GeometryAnalyzer.Models
{
    /// <summary>A point to mark on a beam and the side of the beam it is marked on.</summary>
    public class MarkingInfo
    {
        public CutPosition Position { get; set; }
        public XYZ Point { get; set; }
    }
}
