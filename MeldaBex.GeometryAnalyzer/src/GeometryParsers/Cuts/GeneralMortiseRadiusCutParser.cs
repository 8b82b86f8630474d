using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using MeldaBex.Geometry;
using MeldaBex.GeometryAnalyzer.Enums;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts.CutTypes;
using MeldaBex.GeometryAnalyzer.Models;
using MeldaBex.Utilities;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts
{
    /// <summary>
    /// A rectangular mortise with rounded (or bevelled) corners: a closed loop of eight faces on
    /// the main face. Measured as the general mortise is: inserted at the middle of the loop on
    /// the beam side, as deep as the first cut face straight below it (else through to the
    /// opposite side), long along its longest straight wall and wide across it; the corner radius
    /// is that of the cylindrical corners, 0 when they are planar.
    /// </summary>
    public class GeneralMortiseRadiusCutParser : ICutParser
    {
        public List<ICut> Calculate(IParsedBeam beamM, CutInfo cut)
        {
            try
            {
                if ((cut.Position == CutPosition.Bottom || cut.Position == CutPosition.Top || cut.Position == CutPosition.Back || cut.Position == CutPosition.Front)
                    && CutInfo.DefinePosibleOpeningCutTypeByFaces(cut) == CutType.MortiseRadius)
                {
                    List<Edge> edges = FaceInfo.ExtractEagesOnFace(cut.MainFace, cut.CutFaces);
                    Plane cutPositionPlane = beamM.BP.GetBoundingPlaneByPosition(cut.Position);
                    Plane leftSidePlane = null;
                    Plane rightSidePlane = null;
                    beamM.BP.FindLeftRightSidePlanesForCutPossition(cutPositionPlane, ref leftSidePlane, ref rightSidePlane);
                    CutPosition oppositePosition = CutPosition.None;
                    Plane oppositePlane = CutParsingHelperUtils.GetOpositePlane(beamM, cut.Position, ref oppositePosition);
                    Line longestWall = edges.Select(e => e.AsCurve()).OfType<Line>().OrderByDescending(l => l.Length).FirstOrDefault();
                    if (leftSidePlane != null && rightSidePlane != null && oppositePlane != null && longestWall != null)
                    {
                        List<XYZ> points = edges.GetPoints();
                        XYZ p0 = ProjectionUtils.PointProjectionOnPlane(cutPositionPlane, points.GetMeanPoint());
                        XYZ pDepth = ProjectionUtils.PointProjectionOnPlane(oppositePlane, p0);
                        Line cutDepthLine = LineUtils.NewLine(p0, p0 + cutPositionPlane.Normal.Negate() * 1000, true);
                        foreach (FaceInfo face in cut.CutFaces)
                        {
                            List<XYZ> intPoints = IntersectionUtils.FindIntersectionMethod(cutDepthLine, face.F);
                            if (!intPoints.IsNullOrEmptyIList() && intPoints.Count == 1)
                            {
                                pDepth = intPoints[0];
                                break;
                            }
                        }

                        XYZ lengthDirection = longestWall.Direction;
                        XYZ widthDirection = cutPositionPlane.Normal.CrossProduct(lengthDirection).Normalize();
                        double length = points.Max(p => p.DotProduct(lengthDirection)) - points.Min(p => p.DotProduct(lengthDirection));
                        double width = points.Max(p => p.DotProduct(widthDirection)) - points.Min(p => p.DotProduct(widthDirection));
                        CylindricalFace corner = cut.CutFaces.Select(f => f.F).OfType<CylindricalFace>().FirstOrDefault();

                        MortiseCut mortise = new MortiseCut(cut);
                        mortise.Type = CutType.MortiseRadius;
                        mortise.InsertionPoint = p0;
                        mortise.DepthPoint = pDepth;
                        mortise.DistanceFromStart = CutParsingHelperUtils.DistanceFromStart(p0, beamM.BP.StartPlaneForDistance);
                        mortise.CutPositionPlane = cutPositionPlane;
                        mortise.LeftSidePlane = leftSidePlane;
                        mortise.RightSidePlane = rightSidePlane;
                        mortise.DistanceFromReferenceSide = p0.DistanceTo(ProjectionUtils.PointProjectionOnPlane(rightSidePlane, p0));
                        mortise.CutDepth = p0.DistanceTo(pDepth);
                        mortise.CornerRadius = corner == null ? 0 : corner.get_Radius(0).GetLength();
                        mortise.CutLenght = length;
                        mortise.CutWidth = width;
                        mortise.LengthCurve = LineUtils.NewLineBound(p0 - lengthDirection * (length / 2), p0 + lengthDirection * (length / 2));
                        mortise.WidthCurve = LineUtils.NewLineBound(p0 - widthDirection * (width / 2), p0 + widthDirection * (width / 2));
                        return new List<ICut> { mortise };
                    }
                }
            }
            catch { }
            return new List<ICut>();
        }
    }
}
