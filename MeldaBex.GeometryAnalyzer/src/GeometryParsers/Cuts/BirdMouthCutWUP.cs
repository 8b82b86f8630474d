using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using MeldaBex.Geometry;
using MeldaBex.GeometryAnalyzer.Enums;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts.CutTypes;
using MeldaBex.GeometryAnalyzer.Models;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts
{
    /// <summary>
    /// A birdsmouth for the WUP output: two planar faces, neither parallel to the side they are
    /// cut into, meeting in an edge that runs across the beam. It becomes one MachineOperation:
    /// inserted at the middle of that edge, as deep as the edge lies below the side, as wide as
    /// the edge, as long as the notch along the beam, with Angle the opening between the faces,
    /// Bevel the slope of the face nearer the start to the side and RotationAngle that of the
    /// other face, in radians. Anything else gives an empty list.
    /// </summary>
    public class BirdMouthCutWUP : ICutParser
    {
        public List<ICut> Calculate(IParsedBeam beamM, CutInfo cut)
        {
            try
            {
                if (cut.CutFaces.Count == 2 && cut.CutFaces.All(f => f.F is PlanarFace) && !CutInfo.IsAnyCutFaceParallelToCutPosition(beamM, cut))
                {
                    Plane sidePlane = beamM.BP.GetBoundingPlaneByPosition(cut.Position);
                    Edge edge = FaceInfo.GetConnectionEdge(cut.CutFaces[0], cut.CutFaces[1]);
                    if (sidePlane != null && edge != null && edge.AsCurve() is Line line
                        && beamM.BP.SidePlanes.Any(p => VectorUtils.IsVectorsEqualAnySide(p.Normal, line.Direction)))
                    {
                        List<FaceInfo> faces = FaceInfo.OrderFacesByDirectionByFaceCenterCorrect(beamM.Beam.Document, cut.CutFaces, beamM.Start_P_by_Solids(), beamM.LoctionLineDirection());
                        XYZ v0 = null;
                        XYZ v1 = null;
                        FaceInfo.GetVectorsOnConnectedFaces(faces[0], faces[1], ref v0, ref v1, beamM.Beam.Document.Application.ShortCurveTolerance);

                        XYZ middle = line.Evaluate(0.5, true);
                        var bird = new MachineOperation(cut)
                        {
                            Type = CutType.BirdsMouth,
                            CutSidePosition = cut.Position,
                            DepthFace = faces[1],
                            InsertionPoint = middle,
                            Depth = middle.DistanceTo(ProjectionUtils.PointProjectionOnPlane(sidePlane, middle)),
                            CutWidth = line.Length,
                            Angle = AngleUtils.GetRealAngle(v0, v1),
                            Bevel = AngleUtils.GetRealAngle(v0.Negate(), beamM.LoctionLineDirection().Negate()),
                            RotationAngle = AngleUtils.GetRealAngle(v1, beamM.LoctionLineDirection())
                        };
                        bird.CutLenght = CutParsingHelperUtils.CalculateCutLenghtByLocationLine(beamM, bird);
                        bird.DistanceFromStart = CutParsingHelperUtils.DistanceFromStart(middle, beamM.BP.StartPlaneForDistance);
                        return new List<ICut> { bird };
                    }
                }
            }
            catch { }
            return new List<ICut>();
        }
    }
}
