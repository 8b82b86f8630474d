/*
 * Recognizes a two-face V cut and, separately, tests whether two cut faces can form a V cut at a
 * given beam end. Calculate selects planes the same way as the BTLX V-cut parser. On the Right end
 * it measures every angle about reversed axes, which gives the mirrored value. IsPossibleVCutOnEnd
 * repeats the face and edge checks using only bounding planes, and answers from the turn between
 * the two face vectors. A failed check or an exception gives an empty list or false.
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
    /// <summary>
    /// Same geometry as the BTLX parser, except that ReferenceSide is measuredFromSide itself and, on the right
    /// side, the angles are measured with every vector reversed.
    /// </summary>
    public class VCutParserFrontBackHundegger : ICutParser
    {
        /// <summary>
        /// Returns a one-element list only when every check below passes. The surrounding catch
        /// turns any exception, including a missing opposite plane, into an empty list.
        /// </summary>
        public List<ICut> Calculate(IParsedBeam beamM, CutInfo cut)
        {
            try
            {
                // Exactly two planar faces are required, and the [0] and [1] indexing below
                // depends on that count.
                if (cut.CutFaces.All(f => f.F is PlanarFace) && cut.CutFaces.Count == 2)
                {
                    FaceInfo cutFace1 = cut.CutFaces[0];
                    FaceInfo cutFace2 = cut.CutFaces[1];

                    var edge = FaceInfo.GetConnectionEdge(cutFace1, cutFace2);

                    if (edge != null && edge.AsCurve() is Line)
                    {
                        var projected = ProjectionUtils.CurveProjectionOnPlane(edge.AsCurve(), beamM.BP.Left);

                        // The edge's projection on the Left plane must be parallel, in either
                        // sense, to some side-plane normal. An edge that runs slanted within that
                        // plane fails here.
                        if (projected != null && beamM.BP.SidePlanes.Any(x => VectorUtils.IsVectorsEqualAnySide(x.Normal, projected.GetVectorOfCurve())))
                        {
                            var vec = projected.GetVectorOfCurve();

                            var edgeDirectionSide = CutPosition.None;
                            // The lookup fills edgeDirectionSide, which then decides
                            // measuredFromSide and, through it, every plane used below.
                            if (beamM.BP.FindPlaneByNormal(vec, ref edgeDirectionSide) != null && edgeDirectionSide != CutPosition.None)
                            {
                                var beamDirection = beamM.LoctionLineDirection();

                                var plLine = LineUtils.NewLine(cutFace1.C, cutFace1.C + beamDirection * 1000000, true);
                                var plLine2 = LineUtils.NewLine(cutFace1.C, cutFace1.C + beamDirection.Negate() * 1000000, true);

                                // For each end plane the forward ray is tried first and the
                                // backward ray second, since face 1's center may sit on either
                                // side of it. Both intersections must exist to continue.
                                var intSecPointLeft = IntersectionUtils.CurvePlaneIntersection(plLine, beamM.BP.Left, false) ?? IntersectionUtils.CurvePlaneIntersection(plLine2, beamM.BP.Left, false);
                                var intSecPointRight = IntersectionUtils.CurvePlaneIntersection(plLine, beamM.BP.Right, false) ?? IntersectionUtils.CurvePlaneIntersection(plLine2, beamM.BP.Right, false);

                                if (intSecPointLeft != null && intSecPointRight != null)
                                {
                                    // Equal distances, such as 6 and 6, choose Right. This side
                                    // also selects the Left or Right angle formulas further down.
                                    var nearerEndSide = intSecPointLeft.DistanceTo(cutFace1.C) < intSecPointRight.DistanceTo(cutFace1.C) ? CutPosition.Left : CutPosition.Right;
                                    var planeByPosition = beamM.BP.GetBoundingPlaneByPosition(nearerEndSide);

                                    // A Top or Bottom edge direction gives Back as
                                    // measuredFromSide and Front as referenceSide, the plane that
                                    // holds the cut point. Any other direction gives Top and Back.
                                    var measuredFromSide = edgeDirectionSide == CutPosition.Bottom || edgeDirectionSide == CutPosition.Top ? CutPosition.Back : CutPosition.Top;
                                    var referenceSide = measuredFromSide == CutPosition.Back ? CutPosition.Front : CutPosition.Back;

                                    var frontPlane = beamM.BP.GetBoundingPlaneByPosition(measuredFromSide);
                                    var backPlane = frontPlane != null ? beamM.BP.FindPlaneByNormal(frontPlane.Normal.Negate()) : null;

                                    var cutChangingPlane = beamM.BP.GetBoundingPlaneByPosition(referenceSide);
                                    var oppositeReferencePlane = cutChangingPlane != null ? beamM.BP.FindPlaneByNormal(cutChangingPlane.Normal.Negate()) : null;

                                    if (frontPlane != null && cutChangingPlane != null)
                                    {
                                        // cut.CutFaces is replaced by the ordered list before any
                                        // further check, so the caller's cut keeps the new order
                                        // even when an empty list is returned.
                                        cut.CutFaces = FaceInfo.OrderFacesByDirectionByFaceCenterCorrect(beamM.Beam.Document, cut.CutFaces, beamM.Start_P_by_Solids(), frontPlane.Normal);

                                        var f1 = cut.CutFaces[0];
                                        var f2 = cut.CutFaces[1];

                                        var vector1 = (XYZ)null;
                                        var vector2 = (XYZ)null;

                                        // vector1 and vector2 come from f1 and f2 in the order set
                                        // just above, so reordering the faces changes which bevel
                                        // is which.
                                        FaceInfo.GetVectorsOnConnectedFaces(f1, f2, ref vector1, ref vector2, beamM.Beam.Document.Application.ShortCurveTolerance);

                                        var vCutOp = new VCutOperation(cut);
                                        vCutOp.Orientation = nearerEndSide == CutPosition.Left ? VectorDirection.Left : VectorDirection.Right;
                                        // Here the reference side is the measuring plane measuredFromSide
                                        // itself, not the side opposite it.
                                        vCutOp.ReferenceSide = measuredFromSide;

                                        // The cut point still lies on the plane opposite measuredFromSide, even
                                        // though measuredFromSide is reported as the reference side.
                                        var referenceSidePoint = IntersectionUtils.CurvePlaneIntersection(edge.AsCurve(), cutChangingPlane, true);
                                        if (referenceSidePoint != null)
                                        {
                                            // DistanceFromStart is measured by the helper from
                                            // StartPlaneForDistance to the cut point on the
                                            // reference-side plane.
                                            vCutOp.DistanceFromStart = CutParsingHelperUtils.DistanceFromStart(referenceSidePoint, beamM.BP.StartPlaneForDistance);

                                            // The depth is the perpendicular distance from
                                            // referenceSidePoint to frontPlane, the
                                            // measuredFromSide plane. A point 25 units from that
                                            // face gives 25.
                                            vCutOp.CutCenterDistanceFromRightSide = referenceSidePoint.DistanceTo(ProjectionUtils.PointProjectionOnPlane(frontPlane, referenceSidePoint));

                                            var extendedEdge = LineUtils.LengthenLineToPoint((edge.AsCurve() as Line), referenceSidePoint);

                                            if (extendedEdge != null)
                                            {
                                                var edgeStartToPoint = extendedEdge.GetVectorFromPoint(referenceSidePoint);
                                                if (edgeStartToPoint != null)
                                                {
                                                    // On the Left end the angle runs from the inward end
                                                    // normal to the edge, about frontPlane's normal. On
                                                    // the Right end both vectors are reversed, which
                                                    // leaves the turn unchanged, and the axis is
                                                    // reversed, which yields 2π minus it. For example, a
                                                    // Left-formula value of π/3 becomes 5π/3. Angle1 and
                                                    // Angle2 are equal in both branches.
                                                    if (nearerEndSide == CutPosition.Left)
                                                    {
                                                        vCutOp.Angle1 = planeByPosition.Normal.Negate().AngleOnPlaneTo(edgeStartToPoint, frontPlane.Normal);
                                                        vCutOp.Angle2 = planeByPosition.Normal.Negate().AngleOnPlaneTo(edgeStartToPoint, frontPlane.Normal);
                                                    }
                                                    else
                                                    {
                                                        vCutOp.Angle1 = planeByPosition.Normal.AngleOnPlaneTo(edgeStartToPoint.Negate(), frontPlane.Normal.Negate());
                                                        vCutOp.Angle2 = planeByPosition.Normal.AngleOnPlaneTo(edgeStartToPoint.Negate(), frontPlane.Normal.Negate());
                                                    }
                                                    MyUnit.ConvertFromApiWithRounding(vCutOp.Angle1, DisplayUnitType.DUT_DECIMAL_DEGREES, UnitType.UT_Angle, beamM.Beam.Document, true, false);

                                                    // If oppositeReferencePlane or this intersection is
                                                    // null, the next line throws and the method returns
                                                    // an empty list.
                                                    var oppositeSidePoint = IntersectionUtils.CurvePlaneIntersection(edge.AsCurve(), oppositeReferencePlane, true);

                                                    // The reversed direction at oppositeSidePoint is the
                                                    // axis for both bevels, and both branches below use
                                                    // it, negated on the Right.
                                                    var edgeStartToPoint2 = (LineUtils.LengthenLineToPoint((edge.AsCurve() as Line), oppositeSidePoint)).GetVectorFromPoint(oppositeSidePoint).Negate();
                                                    var bottom_any_plane = PlaneUtils.NewPlane(edgeStartToPoint2, oppositeSidePoint);

                                                    // The Right branch negates both compared vectors and
                                                    // the axis, so each Right bevel equals 2π minus the
                                                    // Left formula for the same geometry. For example,
                                                    // π/2 becomes 3π/2.
                                                    if (nearerEndSide == CutPosition.Left)
                                                    {
                                                        vCutOp.Bevel1 = vector1.AngleOnPlaneTo(planeByPosition.Normal, edgeStartToPoint2); //start Angle calculation
                                                        vCutOp.Bevel2 = planeByPosition.Normal.AngleOnPlaneTo(vector2, edgeStartToPoint2); //end Angle calculation
                                                    }
                                                    else
                                                    {
                                                        vCutOp.Bevel1 = vector1.Negate().AngleOnPlaneTo(planeByPosition.Normal.Negate(), edgeStartToPoint2.Negate()); //start Angle calculation
                                                        vCutOp.Bevel2 = planeByPosition.Normal.Negate().AngleOnPlaneTo(vector2.Negate(), edgeStartToPoint2.Negate()); //end Angle calculation
                                                    }

                                                    MyUnit.ConvertFromApiWithRounding(vCutOp.Bevel1, DisplayUnitType.DUT_DECIMAL_DEGREES, UnitType.UT_Angle, beamM.Beam.Document, true, false);
                                                    MyUnit.ConvertFromApiWithRounding(vCutOp.Bevel2, DisplayUnitType.DUT_DECIMAL_DEGREES, UnitType.UT_Angle, beamM.Beam.Document, true, false);

                                                    vCutOp.Type = CutType.VCut;

                                                    // This is the only exit with a result. Every failed
                                                    // check falls through to the empty list below.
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

        /// <summary>
        /// Needs only the bounding planes, the two faces and an end position. It returns true when
        /// the two face vectors, as arranged for that end, turn by less than half a circle about
        /// the normal of the edge-direction plane.
        /// </summary>
        public static bool IsPossibleVCutOnEnd(BoundingPlanes bp, List<FaceInfo> cutFaces, CutPosition position)
        {
            try
            {
                // These are the same shape tests as in Calculate: two planar faces sharing a
                // straight edge whose projection on Left follows a side-plane normal. Any mismatch
                // returns false.
                if (cutFaces.All(f => f.F is PlanarFace) && cutFaces.Count == 2)
                {
                    FaceInfo cutFace1 = cutFaces[0];
                    FaceInfo cutFace2 = cutFaces[1];

                    var edge = FaceInfo.GetConnectionEdge(cutFace1, cutFace2);

                    if (edge != null && edge.AsCurve() is Line)
                    {
                        var projected = ProjectionUtils.CurveProjectionOnPlane(edge.AsCurve(), bp.Left);
                        if (projected != null && bp.SidePlanes.Any(x => VectorUtils.IsVectorsEqualAnySide(x.Normal, projected.GetVectorOfCurve())))
                        {
                            var vec = projected.GetVectorOfCurve();

                            var edgeDirectionSide = CutPosition.None;
                            var edgeDirectionPlane = bp.FindPlaneByNormal(vec, ref edgeDirectionSide);

                            // endPlane is not checked for null, so an unknown position throws, and
                            // the exception is caught and returns false.
                            var endPlane = bp.GetBoundingPlaneByPosition(position);

                            if (edgeDirectionPlane != null && edgeDirectionSide != CutPosition.None)
                            {
                                // f1 and f2 are local copies of the list entries, so the call
                                // below can swap them without changing the order of cutFaces.
                                var f1 = cutFace1;
                                var f2 = cutFace2;
                                var v1 = (XYZ)null;
                                var v2 = (XYZ)null;
                                // The faces and their vectors are arranged from the edge-direction
                                // normal and the end plane's normal, so the answer can differ for
                                // each end position passed in.
                                FaceInfo.GetAndDefineLeftRightFaceAndVector(edgeDirectionPlane.Normal, endPlane.Normal, ref f1, ref f2, ref v1, ref v2);

                                // AngleOnPlaneTo returns a counterclockwise angle from 0 up to but
                                // not including 2π. For example, π/2 returns true, while 3π/2 and
                                // exactly π return false.
                                return v1.AngleOnPlaneTo(v2, edgeDirectionPlane.Normal) < Math.PI;
                            }
                        }
                    }
                }
            }
            catch { }

            return false;
        }
    }
}
