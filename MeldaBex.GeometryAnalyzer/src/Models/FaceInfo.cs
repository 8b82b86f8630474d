using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using MeldaBex.Geometry;
using MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts.CutsRecognizer;
using MeldaBex.GeometryAnalyzer.ValueObjects;
using MeldaBex.Utilities;

namespace MeldaBex.GeometryAnalyzer.Models
{
    /// <summary>
    /// One face of a solid with its centre, outward normal, plane, edges and the faces of the same
    /// solid it shares an edge with.
    /// </summary>
    public class FaceInfo
    {
        public Face F { get; set; }
        /// <summary>Centre of the face.</summary>
        public XYZ C { get; set; }
        /// <summary>Outward unit normal.</summary>
        public XYZ N { get; set; }
        /// <summary>The plane the face lies in.</summary>
        public Plane P { get; set; }
        /// <summary>Plane through the centre with the face normal.</summary>
        public Plane PlaneByCenter { get; set; }
        /// <summary>Identity of the face; copies of one FaceInfo share it.</summary>
        public string GUID { get; set; } = Guid.NewGuid().ToString();
        public List<Edge> EdgesAll { get; set; } = new List<Edge>();
        public List<JoinedFacesInfo> JoinedFaces { get; set; } = new List<JoinedFacesInfo>();
        /// <summary>Transform the face's solid was brought into the model with.</summary>
        public Transform TLinked { get; set; }
        /// <summary>
        /// Identity of the face that outlives a reload of the model: the element's unique id and
        /// the face's place among the element's faces. Null for faces not read from an element.
        /// </summary>
        public string StableReprezentationGuid { get; set; }
        /// <summary>The face's frame, once a host face model has published one.</summary>
        public FrameVectorBase FaceVectors { get; set; }

        public FaceInfo(Face face, Transform tLinked = null)
        {
            F = face;
            TLinked = tLinked;
            C = face.GetFaceCenter();
            N = FaceUtils.GetNormal(face, null, true);
            PlaneByCenter = N.NewPlane(C);
            P = face is PlanarFace pf ? pf.FaceNormal.NewPlane(pf.Origin) : PlaneByCenter;
            foreach (EdgeArray loop in face.EdgeLoops)
                foreach (Edge e in loop)
                    EdgesAll.Add(e);
        }

        /// <summary>
        /// All faces of the element's solids at the detail level, the solids moved by the transform
        /// when one is given; faces sharing an edge are joined.
        /// </summary>
        public static List<FaceInfo> GetFacesAll(Element element, Transform t, ViewDetailLevel viewDetailLevel)
        {
            var faces = new List<FaceInfo>();
            var options = new Options { DetailLevel = viewDetailLevel, ComputeReferences = true };
            foreach (Solid solid in GetSolids(element.get_Geometry(options)))
            {
                Solid s = t == null ? solid : SolidUtils.CreateTransformed(solid, t);
                var solidFaces = s.Faces.Cast<Face>().Select(f => new FaceInfo(f, t)).ToList();
                foreach (FaceInfo fi in solidFaces)
                    fi.JoinedFaces = solidFaces.Where(o => o != fi && GetConnectionEdges(fi, o).Any())
                        .Select(o => new JoinedFacesInfo { JoinedFace = o }).ToList();
                faces.AddRange(solidFaces);
            }
            for (int i = 0; i < faces.Count; i++)
                faces[i].StableReprezentationGuid = element.UniqueId + ":" + i;
            return faces;
        }

        private static IEnumerable<Solid> GetSolids(GeometryElement geometry)
        {
            foreach (GeometryObject o in geometry)
            {
                if (o is Solid s && s.Faces.Size > 0)
                    yield return s;
            }
        }

        /// <summary>The edge the two faces share, or null.</summary>
        public static Edge GetConnectionEdge(FaceInfo f1, FaceInfo f2)
        {
            return GetConnectionEdges(f1, f2).FirstOrDefault();
        }

        private static IEnumerable<Edge> GetConnectionEdges(FaceInfo f1, FaceInfo f2)
        {
            return f1.EdgesAll.Where(e => f2.EdgesAll.Any(o => EdgeUtils.IsEqual(e, o)));
        }

        /// <summary>The faces share at least one vertex.</summary>
        public static bool IsConnectedToFaceAtleastByOnePoint(FaceInfo f1, FaceInfo f2)
        {
            List<XYZ> points = f2.EdgesAll.GetPoints();
            return f1.EdgesAll.GetPoints().Any(p => points.Any(o => p.IsTwoPointsEqualByDoubleComparison(o)));
        }

        /// <summary>
        /// The edges the cut faces have on the main face's plane chain into at least one closed
        /// loop (every end point is shared by two of them), as the rim of an opening or pocket
        /// does; those edges are handed back.
        /// </summary>
        public static bool IsClosedLoopOnMainFace(FaceInfo mainFace, List<FaceInfo> cutFaces, ref List<Edge> loopEdges)
        {
            loopEdges = cutFaces.SelectMany(f => f.EdgesAll.FindEdgesOnPlane(mainFace.P)).ToList();
            if (loopEdges.IsNullOrEmptyIList())
                return false;
            foreach (List<Edge> group in EdgeUtils.GroupConnectedEdges(loopEdges))
            {
                List<XYZ> ends = group.SelectMany(e => new[] { e.AsCurve().GetEndPoint(0), e.AsCurve().GetEndPoint(1) }).ToList();
                if (group.Count > 1 && ends.All(p => ends.Count(o => o.IsTwoPointsEqualByDoubleComparison(p)) == 2))
                    return true;
            }
            return false;
        }

        public static bool IsClosedLoopOnMainFace(FaceInfo mainFace, List<FaceInfo> cutFaces)
        {
            List<Edge> loopEdges = null;
            return IsClosedLoopOnMainFace(mainFace, cutFaces, ref loopEdges);
        }

        /// <summary>The edges of the cut faces that lie on the main face.</summary>
        public static List<Edge> ExtractEagesOnFace(FaceInfo mainFace, List<FaceInfo> cutFaces)
        {
            return cutFaces.SelectMany(f => f.EdgesAll).Where(e => FaceUtils.IsOnFace(mainFace.F, e.AsCurve())).ToList();
        }

        /// <summary>This face's edges that lie on the plane.</summary>
        public List<Edge> ExtractEagesOnPlane(Plane plane)
        {
            return EdgesAll.FindEdgesOnPlane(plane);
        }

        /// <summary>The faces whose normal is the direction.</summary>
        public static List<FaceInfo> FindFacesByDirection(XYZ direction, Document doc, List<FaceInfo> faces)
        {
            return faces.FindAll(f => f.N.IsAlmostEqualTo(direction));
        }

        /// <summary>The faces sorted by how far their centres lie from the start along the direction.</summary>
        public static List<FaceInfo> OrderFacesByDirectionByFaceCenterCorrect(Document doc, List<FaceInfo> faces, XYZ start, XYZ direction)
        {
            return faces.OrderBy(f => (f.C - start).DotProduct(direction)).ToList();
        }

        /// <summary>
        /// For each of two faces sharing an edge, the unit vector in the face, square to the
        /// shared edge, that points from the edge into the face; the tolerance is how far from
        /// the edge the face is probed. Without a shared edge the vectors are left as they are.
        /// </summary>
        public static void GetVectorsOnConnectedFaces(FaceInfo f1, FaceInfo f2, ref XYZ v1, ref XYZ v2, double tolerance)
        {
            Edge edge = GetConnectionEdge(f1, f2);
            if (edge == null)
                return;
            Curve c = edge.AsCurve();
            XYZ mid = c.Evaluate(0.5, true);
            XYZ dir = c.GetVectorOfCurve();
            v1 = IntoFace(f1, mid, dir, tolerance);
            v2 = IntoFace(f2, mid, dir, tolerance);
        }

        private static XYZ IntoFace(FaceInfo f, XYZ pointOnEdge, XYZ edgeDirection, double tolerance)
        {
            XYZ v = f.N.CrossProduct(edgeDirection).Normalize();
            return f.F.Project(pointOnEdge + v * tolerance) != null ? v : v.Negate();
        }

        /// <summary>
        /// The vectors of the two faces as GetVectorsOnConnectedFaces gives them, then faces and
        /// vectors put in left and right order about the vector, seen along the normal.
        /// </summary>
        public static void GetAndDefineLeftRightFaceAndVector(XYZ vectorBy, XYZ angleOnNormal, ref FaceInfo fL, ref FaceInfo fR, ref XYZ vL, ref XYZ vR, double tolerance = 1.0 / 256)
        {
            GetVectorsOnConnectedFaces(fL, fR, ref vL, ref vR, tolerance);
            CutsRecognizeUtils.GetAndDefineLeftRightSides(vectorBy, angleOnNormal, ref fL, ref fR, ref vL, ref vR);
        }

        /// <summary>
        /// Slope is the steepest upward direction in the face, right the direction in the face
        /// square to it, so that right, slope and the normal make a right-handed frame.
        /// </summary>
        public void DefineSlopeAndRightDirectionVectorsByFacePlaneAndBasisZ(out XYZ slope, out XYZ right)
        {
            slope = XYZ.BasisZ.GetVectorOnPlane(P).Normalize();
            DefineRightDirectionVectorByFacePlaneAndSlopeDirection(slope, out right);
        }

        public void DefineRightDirectionVectorByFacePlaneAndSlopeDirection(XYZ slope, out XYZ right)
        {
            right = slope.CrossProduct(N).Normalize();
        }

        /// <summary>Every two faces of the list that share an edge are perpendicular.</summary>
        public static bool CheckIfConnectedFacesArePerpendicular(List<FaceInfo> faces)
        {
            foreach (FaceInfo f in faces)
                foreach (FaceInfo o in faces)
                    if (f != o && GetConnectionEdges(f, o).Any() && !f.N.IsVectorsPerpendicular(o.N))
                        return false;
            return true;
        }

        /// <summary>The first face that has the edge, or null.</summary>
        public static FaceInfo FindFaceByEdge(List<FaceInfo> faces, Edge edge)
        {
            return faces.Find(f => f.EdgesAll.Any(e => EdgeUtils.IsEqual(e, edge)));
        }

        /// <summary>The vertices of the faces, each once.</summary>
        public static List<XYZ> CollectAllCutFacesPoints(List<FaceInfo> faces)
        {
            return faces.SelectMany(f => f.EdgesAll).ToList().GetPoints();
        }
    }

    /// <summary>A face that shares an edge with another face of the same solid.</summary>
    public class JoinedFacesInfo
    {
        public FaceInfo JoinedFace { get; set; }
    }
}
