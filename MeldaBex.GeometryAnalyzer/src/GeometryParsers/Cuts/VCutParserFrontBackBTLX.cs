/*
 * Recognizes a V cut made of exactly two planar faces that meet along a straight edge, and
 * describes it as a single VCutOperation. The side plane whose normal the projected edge follows
 * fixes the measuring side and the reference side. The end plane nearer to face 1's center sets
 * the orientation. Distance, depth and angles are taken from where the edge meets the
 * reference-side plane, and bevels from where it meets the opposite plane. Once the planes are
 * found, cut.CutFaces is replaced by a reordered list. Any failed condition or exception returns
 * an empty list.
 */
using MeldaBex.ElementUtils;
using MeldaBex.GeometryAnalyzer.Enums;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts.CutTypes;
using MeldaBex.GeometryAnalyzer.Models;
using MeldaBex.GeometryAnalyzer.ValueObjects;
using MeldaBex.Geometry;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using MeldaBex.Utilities;
using MeldaBex.CommonControls.coreProcedures.JSONLogTracker;
using MeldaBex.JSONLogTracker;
using MeldaBex.CommonControls.coreProcedures.UnitManager;
using MeldaBex.Structures.ValueObjects;
using MeldaBex.Structures.Enums;
using MeldaBex.Repository;
using MeldaBex.Revit.UnitUtilities;
using MeldaBex.CommonControls.coreProcedures.GeometryAnalyser;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts
{
    public class VCutParserFrontBackBTLX : ICutParser
    {
        public List<ICut> Calculate(IParsedBeam beamM, CutInfo cut)
        {
            try
            {
                // The All check is combined with the count check, so all-planar lists of any other
                // size also fail. The [0] and [1] indexing below relies on the count being two.
                if (cut.CutFaces.All(f => f.F is PlanarFace) && cut.CutFaces.Count == 2)
                {
                    FaceInfo cutFace1 = cut.CutFaces[0];
                    FaceInfo cutFace2 = cut.CutFaces[1];

                    // Without a shared straight edge there is no V axis to measure from, so a null
                    // edge or a non-Line edge ends in the empty list.
                    var edge = FaceInfo.GetConnectionEdge(cutFace1, cutFace2);

                    if (edge != null && edge.AsCurve() is Line)
                    {
                        var projected = ProjectionUtils.CurveProjectionOnPlane(edge.AsCurve(), beamM.BP.Left);

                        // Once projected onto the left plane, the edge must run along the normal
                        // of one of the side planes; edgeDirectionSide records which side that is.
                        if (projected != null && beamM.BP.SidePlanes.Any(x => VectorUtils.IsVectorsEqualAnySide(x.Normal, projected.GetVectorOfCurve())))
                        {
                            var vec = projected.GetVectorOfCurve();

                            var edgeDirectionSide = CutPosition.None;
                            // FindPlaneByNormal writes the matching side into edgeDirectionSide. A
                            // null plane or a None side stops parsing here.
                            if (beamM.BP.FindPlaneByNormal(vec, ref edgeDirectionSide) != null && edgeDirectionSide != CutPosition.None)
                            {
                                var beamDirection = beamM.LoctionLineDirection();

                                // Two rays of 1,000,000 units start at face 1's center, one along
                                // the location line and one against it, because the center may lie
                                // on either side of each end plane. The ?? falls back to the
                                // backward ray when the forward one misses.
                                var plLine = LineUtils.NewLine(cutFace1.C, cutFace1.C + beamDirection * 1000000, true);
                                var plLine2 = LineUtils.NewLine(cutFace1.C, cutFace1.C + beamDirection.Negate() * 1000000, true);

                                var intSecPointLeft = IntersectionUtils.CurvePlaneIntersection(plLine, beamM.BP.Left, false) ?? IntersectionUtils.CurvePlaneIntersection(plLine2, beamM.BP.Left, false);
                                var intSecPointRight = IntersectionUtils.CurvePlaneIntersection(plLine, beamM.BP.Right, false) ?? IntersectionUtils.CurvePlaneIntersection(plLine2, beamM.BP.Right, false);

                                if (intSecPointLeft != null && intSecPointRight != null)
                                {
                                    // The strict < sends ties to Right. For example, a center 2
                                    // from Left and 5 from Right gives Left, so planeByPosition is
                                    // the Left end plane and Orientation becomes
                                    // VectorDirection.Left.
                                    var nearerEndSide = intSecPointLeft.DistanceTo(cutFace1.C) < intSecPointRight.DistanceTo(cutFace1.C) ? CutPosition.Left : CutPosition.Right;
                                    var planeByPosition = beamM.BP.GetBoundingPlaneByPosition(nearerEndSide);

                                    // An edge along the Top or Bottom normal gives
                                    // measuredFromSide Back and referenceSide Front. Any other
                                    // side gives measuredFromSide Top and referenceSide Back.
                                    // frontPlane is the plane at measuredFromSide, and
                                    // cutChangingPlane is the plane at referenceSide.
                                    var measuredFromSide = edgeDirectionSide == CutPosition.Bottom || edgeDirectionSide == CutPosition.Top ? CutPosition.Back : CutPosition.Top;
                                    var referenceSide = measuredFromSide == CutPosition.Back ? CutPosition.Front : CutPosition.Back;

                                    var frontPlane = beamM.BP.GetBoundingPlaneByPosition(measuredFromSide);
                                    var backPlane = frontPlane != null ? beamM.BP.FindPlaneByNormal(frontPlane.Normal.Negate()) : null;

                                    var cutChangingPlane = beamM.BP.GetBoundingPlaneByPosition(referenceSide);
                                    var oppositeReferencePlane = cutChangingPlane != null ? beamM.BP.FindPlaneByNormal(cutChangingPlane.Normal.Negate()) : null;

                                    if (frontPlane != null && cutChangingPlane != null)
                                    {
                                        // Faces are ordered along frontPlane's normal relative to
                                        // the beam's solid start point. The ordered list is stored
                                        // back on the cut, so the caller sees the new order even
                                        // if a later step fails. f1, f2 and the two bevels depend
                                        // on this order.
                                        cut.CutFaces = FaceInfo.OrderFacesByDirectionByFaceCenterCorrect(beamM.Beam.Document, cut.CutFaces, beamM.Start_P_by_Solids(), frontPlane.Normal);

                                        var f1 = cut.CutFaces[0];
                                        var f2 = cut.CutFaces[1];

                                        var vector1 = (XYZ)null;
                                        var vector2 = (XYZ)null;

                                        // vector1 and vector2 are filled by reference from the two
                                        // faces using the document's short-curve tolerance, and
                                        // only the bevel calculations read them.
                                        FaceInfo.GetVectorsOnConnectedFaces(f1, f2, ref vector1, ref vector2, beamM.Beam.Document.Application.ShortCurveTolerance);

                                        var vCutOp = new VCutOperation(cut);
                                        vCutOp.Orientation = nearerEndSide == CutPosition.Left ? VectorDirection.Left : VectorDirection.Right;
                                        vCutOp.ReferenceSide = referenceSide;

                                        // referenceSidePoint is where the shared edge, treated as unbounded, meets
                                        // the reference-side plane; every distance and angle below
                                        // is measured from referenceSidePoint.
                                        var referenceSidePoint = IntersectionUtils.CurvePlaneIntersection(edge.AsCurve(), cutChangingPlane, true);
                                        if (referenceSidePoint != null)
                                        {
                                            vCutOp.DistanceFromStart = CutParsingHelperUtils.DistanceFromStart(referenceSidePoint, beamM.BP.StartPlaneForDistance);

                                            // Projecting referenceSidePoint onto frontPlane and
                                            // taking the distance gives its perpendicular depth
                                            // from the measuredFromSide plane. A point 40 units
                                            // inside that face gives 40.
                                            vCutOp.CutCenterDistanceFromRightSide = referenceSidePoint.DistanceTo(ProjectionUtils.PointProjectionOnPlane(frontPlane, referenceSidePoint));

                                            // The edge is stretched to reach referenceSidePoint,
                                            // so a direction from that point along the edge exists
                                            // even when the point lies beyond the edge's ends. A
                                            // null from either step skips to the empty result.
                                            var extendedEdge = LineUtils.LengthenLineToPoint((edge.AsCurve() as Line), referenceSidePoint);

                                            if (extendedEdge != null)
                                            {
                                                var edgeStartToPoint = extendedEdge.GetVectorFromPoint(referenceSidePoint);
                                                if (edgeStartToPoint != null)
                                                {
                                                    // AngleOnPlaneTo gives the counterclockwise angle
                                                    // about frontPlane's normal, from 0 up to but not
                                                    // including 2π, here from the inward end-plane
                                                    // direction to the edge. Angle1 and Angle2 receive
                                                    // the same value.
                                                    vCutOp.Angle1 = planeByPosition.Normal.Negate().AngleOnPlaneTo(edgeStartToPoint, frontPlane.Normal);
                                                    vCutOp.Angle2 = planeByPosition.Normal.Negate().AngleOnPlaneTo(edgeStartToPoint, frontPlane.Normal);
                                                    MyUnit.ConvertFromApiWithRounding(vCutOp.Angle1, DisplayUnitType.DUT_DECIMAL_DEGREES, UnitType.UT_Angle, beamM.Beam.Document, true, false);

                                                    // oppositeSidePoint is where the edge meets the plane opposite the
                                                    // reference side. If that plane is missing, the null
                                                    // passed on here raises an exception that the catch
                                                    // turns into an empty result.
                                                    var oppositeSidePoint = IntersectionUtils.CurvePlaneIntersection(edge.AsCurve(), oppositeReferencePlane, true);

                                                    // Unlike edgeStartToPoint, this chain has no null
                                                    // checks. A failed lengthening or a missing vector
                                                    // also ends in the catch and the empty result.
                                                    var edgeStartToPoint2 = (LineUtils.LengthenLineToPoint((edge.AsCurve() as Line), oppositeSidePoint)).GetVectorFromPoint(oppositeSidePoint).Negate();
                                                    var bottom_any_plane = PlaneUtils.NewPlane(edgeStartToPoint2, oppositeSidePoint);

                                                    // Both bevels are measured about the reversed edge
                                                    // direction taken at oppositeSidePoint, one from each face's vector
                                                    // to the side-plane normal.
                                                    vCutOp.Bevel1 = vector1.AngleOnPlaneTo(planeByPosition.Normal, edgeStartToPoint2); //start Angle calculation
                                                    vCutOp.Bevel2 = planeByPosition.Normal.AngleOnPlaneTo(vector2, edgeStartToPoint2); //end Angle calculation

                                                    MyUnit.ConvertFromApiWithRounding(vCutOp.Bevel1, DisplayUnitType.DUT_DECIMAL_DEGREES, UnitType.UT_Angle, beamM.Beam.Document, true, false);
                                                    MyUnit.ConvertFromApiWithRounding(vCutOp.Bevel2, DisplayUnitType.DUT_DECIMAL_DEGREES, UnitType.UT_Angle, beamM.Beam.Document, true, false);

                                                    vCutOp.Type = CutType.VCut;

                                                    // This is the only exit with a result: a one-element
                                                    // list. Every other path reaches the empty list
                                                    // below.
                                                    return new List<ICut>() { vCutOp };
                                                }
                                            }
                                        }
                                    }
                                }



                            }
                        }
                    }
                }
            }
            catch { }

            return new List<ICut>();
        }

    }
}
