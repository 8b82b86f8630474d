using System.Collections.Generic;
using Autodesk.Revit.DB;
using MeldaBex.Geometry;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Implementations
{
    /// <summary>
    /// Two beams are connected when their location lines, projected on the horizontal plane,
    /// cross or meet, ends included; heights do not matter, so a purlin under a rafter counts.
    /// </summary>
    public class ConnectedParsedBeamsCollectorByLocationLineIntersectionsAtEndsAndProjectionOnHorizontalPlane : IConnectedParsedBeamsCollector
    {
        public List<IParsedBeam> GetBeamsIntersectingBeam(IParsedBeam beamM, List<IParsedBeam> otherBeams)
        {
            var connected = new List<IParsedBeam>();
            Curve lineM = ProjectOnHorizontalPlane(beamM.LC_by_Solids);
            if (lineM == null)
                return connected;
            foreach (IParsedBeam other in otherBeams)
            {
                if (other == beamM || other.Beam.Id == beamM.Beam.Id)
                    continue;
                Curve line = ProjectOnHorizontalPlane(other.LC_by_Solids);
                if (line != null && IntersectionUtils.GetCurvesIntersectionPoint(lineM, line) != null)
                    connected.Add(other);
            }
            return connected;
        }

        private static Curve ProjectOnHorizontalPlane(Curve curve)
        {
            return curve == null ? null : ProjectionUtils.CurveProjectionOnPlane(curve, XYZ.BasisZ.NewPlane(XYZ.Zero));
        }
    }
}
