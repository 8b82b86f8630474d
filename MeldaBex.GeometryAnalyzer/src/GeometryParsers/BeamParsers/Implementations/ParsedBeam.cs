using System.Collections.Generic;
using Autodesk.Revit.DB;
using MeldaBex.ElementUtils.GeometryUtils;
using MeldaBex.Geometry;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using MeldaBex.GeometryAnalyzer.Models;
using MeldaBex.GeometryAnalyzer.ValueObjects;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Implementations
{
    public class ParsedBeam : IParsedBeam
    {
        public Element Beam { get; set; }
        public Transform T { get; set; }
        public PositionVectors PV { get; set; }
        public BoundingPlanes BP { get; set; }
        public BoundingFaces BF { get; set; }
        public List<FaceInfo> Faces { get; set; }
        public List<CutInfo> Cuts { get; set; } = new List<CutInfo>();
        public List<IParsedBeam> ConnectedBeams { get; set; }
        public Dictionary<string, object> AdditionalCachedProperties { get; set; } = new Dictionary<string, object>();

        private Curve _lcBySolids;

        /// <summary>
        /// The location line trimmed or stretched to the ends of the beam's geometry, in T; it is
        /// taken from the element, so it is there before BP is set.
        /// </summary>
        public Curve LC_by_Solids
        {
            get
            {
                if (_lcBySolids == null)
                    _lcBySolids = CalculateLocationLineBySolids();
                return _lcBySolids;
            }
        }

        public double L_by_Solids { get { return LC_by_Solids.Length; } }

        /// <summary>Distance between the Back and Front planes.</summary>
        public double W_by_Solids { get { return BP.Back.Origin.DistanceTo(ProjectionUtils.PointProjectionOnPlane(BP.Front, BP.Back.Origin)); } }

        /// <summary>Distance between the Top and Bottom planes.</summary>
        public double H_by_Solids { get { return BP.Top.Origin.DistanceTo(ProjectionUtils.PointProjectionOnPlane(BP.Bottom, BP.Top.Origin)); } }

        private Curve CalculateLocationLineBySolids()
        {
            Line l = LocationUtils.GetLocationCurveLine(Beam);
            if (l == null)
                return null;
            XYZ start = l.GetEndPoint(0), end = l.GetEndPoint(1);
            XYZ e = null, f = null;
            ElementGeometryBoundaryUtils.GetMostDistantPointsOfElement(Beam, LocationUtils.GetVectorOfElementLocationLine(Beam), ref e, ref f);
            if (e != null && f != null)
            {
                Line unbound = LineUtils.MakeLineUnbound(l);
                start = ProjectionUtils.GetPointProjectedWith90Deg(unbound, e);
                end = ProjectionUtils.GetPointProjectedWith90Deg(unbound, f);
            }
            Transform t = T ?? Transform.Identity;
            return LineUtils.NewLineBound(t.OfPoint(start), t.OfPoint(end));
        }
    }
}
