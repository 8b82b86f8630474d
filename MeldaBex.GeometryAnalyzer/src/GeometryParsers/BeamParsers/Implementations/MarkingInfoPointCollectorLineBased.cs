using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using MeldaBex.Geometry;
using MeldaBex.GeometryAnalyzer.Enums;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using MeldaBex.GeometryAnalyzer.Models;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Implementations
{
    /// <summary>
    /// One marking per connected beam: the point of the beam's location line above or below the
    /// connected beam's location line (the vertical plane through it), on the side of the beam the
    /// connected beam lies at (Top, Bottom, Front or Back).
    /// </summary>
    public class MarkingInfoPointCollectorLineBased : IMarkingInfoCollector
    {
        public List<MarkingInfo> CalculateBeamMarkings(IParsedBeam beamM)
        {
            var markings = new List<MarkingInfo>();
            if (beamM.ConnectedBeams == null)
                return markings;
            Curve line = beamM.LC_by_Solids;
            foreach (IParsedBeam other in beamM.ConnectedBeams)
            {
                Curve otherLine = other.LC_by_Solids;
                XYZ point = IntersectionUtils.CurvePlaneIntersection(line, VerticalPlane(otherLine), true);
                XYZ otherPoint = IntersectionUtils.CurvePlaneIntersection(otherLine, VerticalPlane(line), true);
                if (point == null || otherPoint == null)
                    continue;
                XYZ toOther = otherPoint - point;
                if (toOther.IsZeroLength())
                    toOther = otherLine.GetMiddlePointOfCurve() - point;
                markings.Add(new MarkingInfo { Point = point, Position = FindSide(beamM, toOther) });
            }
            return markings;
        }

        private static Plane VerticalPlane(Curve line)
        {
            return line.GetVectorOfCurve().CrossProduct(XYZ.BasisZ).Normalize().NewPlane(line.GetEndPoint(0));
        }

        private static CutPosition FindSide(IParsedBeam beam, XYZ direction)
        {
            var sides = new Dictionary<CutPosition, XYZ>
            {
                { CutPosition.Top, beam.PV.Top },
                { CutPosition.Bottom, beam.PV.Bottom },
                { CutPosition.Front, beam.PV.Front },
                { CutPosition.Back, beam.PV.Back }
            };
            return sides.OrderByDescending(s => s.Value.DotProduct(direction)).First().Key;
        }
    }
}
