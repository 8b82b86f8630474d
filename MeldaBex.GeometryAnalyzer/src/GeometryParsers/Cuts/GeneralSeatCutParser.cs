/*
 * Works out a seat cut on a parsed beam from its cut faces and returns it as a one-item list, or
 * an empty list when the geometry does not match. Calculate first tries the cut's own position. If
 * that yields nothing, it asks CutInfo.CheckIfCutGoesThrough for a corrected position and retries
 * with it. CalculateSeatCutForFaces slices every cut face with a plane through the beam
 * centreline's midpoint and picks the slice lying parallel to the cut position plane as the centre
 * face. It then checks the neighbouring faces and projects the centre face's points onto the two
 * side planes to build bounding curves and dimensions. Exceptions from either attempt are
 * swallowed and treated as no cut.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MeldaBex.GeometryAnalyzer.Enums;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts.CutTypes;
using MeldaBex.GeometryAnalyzer.Models;
using MeldaBex.Geometry;

using Autodesk.Revit.DB;

using MeldaBex.ElementExtentions;
using MeldaBex.ElementUtils;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts
{
    public class GeneralSeatCutParser : ICutParser
    {
        public List<ICut> Calculate(IParsedBeam beam, CutInfo cut)
        {
            try
            {
                SeatCut cutResult = CalculateSeatCutForFaces(beam, cut);

                if (cutResult is null)
                {
                    CutPosition cutInitialPosition = cut.Position;

                    CutPosition possition = cut.Position;
                    // The retry runs only when the through-check actually changes the position,
                    // since retrying with the same position would repeat the first failure.
                    if (CutInfo.CheckIfCutGoesThrough(cut, ref possition) && possition != cutInitialPosition)
                    {
                        cut.Position = possition;

                        try
                        {
                            cutResult = CalculateSeatCutForFaces(beam, cut);
                        }
                        finally
                        {
                            // The position is put back so the caller's cut info is left as it came
                            // in, whatever the retry found or threw.
                            cut.Position = cutInitialPosition;
                        }
                    }
                }


                if (cutResult is not null)
                {
                    return new() { cutResult };
                }
            }
            catch { }

            // Reached when neither attempt produced a seat cut or when either attempt threw.
            return new List<ICut>();
        }








        private SeatCut CalculateSeatCutForFaces(IParsedBeam beamM, CutInfo cut)
        {
            var doc = beamM.Beam.Document;

            List<CutPosition> cutFacesPosition = cut.HostSolidData.BF.FindCutPositions(cut.CutFaces);

            CutPosition cutPositionCorigated = cut.Position;
            // cutPositionCorigated starts as cut.Position and may be replaced by the check;
            // everything below uses it, and it is the position recorded on the result.
            if (CutInfo.CheckIfCutGoesThrough(cut, cutFacesPosition, ref cutPositionCorigated, true))
            {
                var cutPositionPlane = beamM.BP.GetBoundingPlaneByPosition(cutPositionCorigated);

                Plane leftSidePlane = null;
                Plane rightSidePlane = null;
                // leftSidePlane later supplies the top points and rightSidePlane the bottom points
                // of the side curves.
                beamM.BP.FindLeftRightSidePlanesForCutPossition(cutPositionCorigated, ref leftSidePlane, ref rightSidePlane);


                var posL = beamM.BP.FindPositionByNormal(leftSidePlane.Normal);
                var posR = beamM.BP.FindPositionByNormal(rightSidePlane.Normal);

                // The plane is parallel to the right side plane and passes through the
                // centreline's midpoint, so it crosses the cut faces midway along the beam.
                Plane midPlane = PlaneUtils.NewPlane(rightSidePlane.Normal, CurveUtils.GetMiddlePointOfCurve(beamM.BP.CenterL));

                var facesWithCutCenterPlaneIntersection = new List<Tuple<Curve, FaceInfo>>();
                foreach (var cutFace in cut.CutFaces)
                {
                    // Only straight intersections are kept: a face the plane misses, or crosses in
                    // a non-line curve, is dropped by the cast.
                    var intersection = CutParsingHelperUtils.FindFacePlaneIntersectionCurveByEdges(cutFace, midPlane) as Line;
                    if (!(intersection is null))
                    {
                        facesWithCutCenterPlaneIntersection.Add(new Tuple<Curve, FaceInfo>(intersection, cutFace));
                    }
                }


                // A single cut face that the mid plane does not cross rejects the whole seat cut.
                if (facesWithCutCenterPlaneIntersection.Count == cut.CutFaces.Count)
                {
                    // A slice perpendicular to the cut position plane's normal lies parallel to
                    // that plane, which marks the seat's centre face.
                    var centerFace = facesWithCutCenterPlaneIntersection.Find(x => x.Item1.GetVectorOfCurve().IsVectorsPerpendicular(cutPositionPlane.Normal));
                    if (centerFace != null)
                    {
                        // Filtering by GUID leaves only the neighbouring faces in the list.
                        facesWithCutCenterPlaneIntersection = facesWithCutCenterPlaneIntersection.FindAll(x => x.Item2.GUID != centerFace.Item2.GUID);

                        // Pointing the line along the beam's Right normal makes end 0 the left end
                        // and end 1 the right end, so the two searches below pick neighbours in
                        // that order.
                        centerFace = new Tuple<Curve, FaceInfo>((centerFace.Item1 as Line).MakeLineGoDirection(beamM.BP.Right.Normal), centerFace.Item2);

                        var leftFace = facesWithCutCenterPlaneIntersection.FirstOrDefault(x => CurveUtils.AreConnectedInEndPoint(centerFace.Item1, x.Item1, CurveUtils.GetEndPoint(centerFace.Item1, 0)));
                        var rightFace = facesWithCutCenterPlaneIntersection.FirstOrDefault(x => CurveUtils.AreConnectedInEndPoint(centerFace.Item1, x.Item1, CurveUtils.GetEndPoint(centerFace.Item1, 1)));
                        if (leftFace != null && rightFace != null)
                        {
                            // When both neighbours exist, their normals must be exact opposites;
                            // otherwise the faces do not form a seat and no cut is returned.
                            if(!leftFace.Item2.N.IsAlmostEqualTo(rightFace.Item2.N.Negate()))
                            {
                                return null;
                            }
                        }


                        // The edge shared with the first remaining neighbour gives the direction
                        // along which the centre face's points are swept onto the side planes.
                        var cutFaceConnectedEdge = FaceInfo.GetConnectionEdge(centerFace.Item2, facesWithCutCenterPlaneIntersection.FirstOrDefault().Item2)?.AsCurve();

                        if (!(cutFaceConnectedEdge is null))
                        {
                            var connectedEdgeDirection = cutFaceConnectedEdge.GetVectorOfCurve();

                            // Connected parallel edges are merged before their points are
                            // collected.
                            var cutPositionPoints = centerFace.Item2.EdgesAll.GetEdgesAsCurves().ConnectecConnectedParallelCurves().GetPointsOfCurves(true);

                            var projectedLowerEdgePoints = new List<XYZ>();
                            foreach (var lowPoint in cutPositionPoints)
                            {
                                // An unbound line reaches the plane whichever side of it the point
                                // lies on; points whose line misses the plane are skipped.
                                var newPoint = IntersectionUtils.CurvePlaneIntersection(LineUtils.NewLineUnbound(lowPoint, connectedEdgeDirection), rightSidePlane, true);
                                if (newPoint != null)
                                {
                                    projectedLowerEdgePoints.Add(newPoint);
                                }
                            }
                            // After sorting along the Right normal, the first and last points are
                            // the cut's extreme left and right points.
                            projectedLowerEdgePoints = projectedLowerEdgePoints.SortPointsInDirection(beamM.BP.Right.Normal);
                            var leftSideCurve = LineUtils.NewLineBound(projectedLowerEdgePoints.FirstOrDefault(), projectedLowerEdgePoints.FirstOrDefault() + connectedEdgeDirection * 10);
                            var rightSideCurve = LineUtils.NewLineBound(projectedLowerEdgePoints.LastOrDefault(), projectedLowerEdgePoints.LastOrDefault() + connectedEdgeDirection * 10);

                            var leftBottomPoint = IntersectionUtils.CurvePlaneIntersection(leftSideCurve, rightSidePlane, true);
                            var leftTopPoint = IntersectionUtils.CurvePlaneIntersection(leftSideCurve, leftSidePlane, true);

                            var rightBottomPoint = IntersectionUtils.CurvePlaneIntersection(rightSideCurve, rightSidePlane, true);
                            var rightTopPoint = IntersectionUtils.CurvePlaneIntersection(rightSideCurve, leftSidePlane, true);

                            // If any of the four intersections is missing, the method falls
                            // through and returns null.
                            if (leftBottomPoint != null && leftTopPoint != null && rightBottomPoint != null && rightTopPoint != null)
                            {
                                leftSideCurve = LineUtils.NewLineBound(leftBottomPoint, leftTopPoint);
                                rightSideCurve = LineUtils.NewLineBound(rightBottomPoint, rightTopPoint);





                                SeatCut cutRes = new(cut);
                                cutRes.Type = CutType.SeatCut;
                                cutRes.CutPosition = cutPositionCorigated;



                                cutRes.LeftSidePlane = leftSidePlane;
                                cutRes.RightSidePlane = rightSidePlane;

                                cutRes.CutPositionPlane = cutPositionPlane;



                                cutRes.CenterFace = centerFace.Item2;
                                cutRes.LeftFace = leftFace?.Item2;
                                cutRes.RightFace = rightFace?.Item2;



                                cutRes.LeftSideCenterFaceCurve = leftSideCurve;
                                cutRes.RightSideCenterFaceCurve = rightSideCurve;

                                // Top and bottom curves join the points on leftSidePlane and on
                                // rightSidePlane respectively.
                                cutRes.TopSideCenterFaceCurve = LineUtils.NewLineBound(leftTopPoint, rightTopPoint);
                                cutRes.BottomSideCenterFaceCurve = LineUtils.NewLineBound(leftBottomPoint, rightBottomPoint);

                                // Insertion and depth points are both the midpoint of the bottom
                                // curve.
                                cutRes.InsertionPoint = cutRes.BottomSideCenterFaceCurve.GetMiddlePointOfCurve();



                                cutRes.DepthPoint = cutRes.BottomSideCenterFaceCurve.GetMiddlePointOfCurve();

                                // Width is the span between the side planes along the edge
                                // direction, and length is the span between the extreme points.
                                cutRes.CutWidth = cutRes.LeftSideCenterFaceCurve.ApproximateLength;
                                cutRes.CutLenght = cutRes.BottomSideCenterFaceCurve.ApproximateLength;

                                // Depth is measured from the depth point along the centre face
                                // normal to the cut position plane; for example, a point 0.5 from
                                // that plane along the normal gives a CutDepth of 0.5.
                                var projectedPont = IntersectionUtils.CurvePlaneIntersection(LineUtils.NewLineBound(cutRes.DepthPoint, cutRes.DepthPoint + centerFace.Item2.N * 10e3), cutPositionPlane, true);
                                cutRes.CutDepth = cutRes.DepthPoint.DistanceTo(projectedPont);


                                return cutRes;
                            }

                        }

                    }


                }

            }

            return null;
        }


    }
}
