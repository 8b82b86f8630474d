using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using MeldaBex.Geometry;
using MeldaBex.GeometryAnalyzer.Models;
using MeldaBex.GeometryAnalyzer.ValueObjects;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.BoundaryParser
{
    /// <summary>
    /// The box of a beam in its position vectors: one plane per side through the outermost vertex
    /// of the faces, and the faces lying on those planes grouped by side.
    /// </summary>
    public class BeamBoundaryParser : ISolidBoundaryParser
    {
        public Document Doc { get; set; }
        public Transform T { get; set; }
        public PositionVectors PV { get; set; }
        public BoundingPlanes BP { get; set; }
        public BoundingFaces BF { get; set; }

        public BeamBoundaryParser(Document doc, PositionVectors pv, Transform t)
        {
            Doc = doc;
            PV = pv;
            T = t;
        }

        /// <summary>
        /// With a location line the Left and Right planes go through its ends instead of the
        /// outermost vertices.
        /// </summary>
        public void CalculateBoundingPlanes(List<FaceInfo> facesAll, Line locationLine = null)
        {
            List<XYZ> points = facesAll.SelectMany(f => f.EdgesAll).ToList().GetPoints();
            if (T != null)
                points = points.Select(T.OfPoint).ToList();
            BP = BoundingPlanes.Create(points, PV.FrameVectorsBase);
            if (BP != null && locationLine != null)
            {
                XYZ start = locationLine.GetEndPoint(0), end = locationLine.GetEndPoint(1);
                if (start.DotProduct(PV.Right) > end.DotProduct(PV.Right))
                    PointUtils.SwapPoints(ref start, ref end);
                BP.Left = PV.Left.NewPlane(start);
                BP.Right = PV.Right.NewPlane(end);
            }
        }

        public void CalculateBoundingFaces(List<FaceInfo> facesAll)
        {
            BF = new BoundingFaces
            {
                LeftFaces = FacesOn(facesAll, BP.Left),
                RightFaces = FacesOn(facesAll, BP.Right),
                TopFaces = FacesOn(facesAll, BP.Top),
                BottomFaces = FacesOn(facesAll, BP.Bottom),
                FrontFaces = FacesOn(facesAll, BP.Front),
                BackFaces = FacesOn(facesAll, BP.Back)
            };
        }

        private static List<FaceInfo> FacesOn(List<FaceInfo> faces, Plane plane)
        {
            return plane == null ? new List<FaceInfo>() : faces.FindAll(f => f.F.IsFaceOnPlane(plane, true));
        }
    }
}
