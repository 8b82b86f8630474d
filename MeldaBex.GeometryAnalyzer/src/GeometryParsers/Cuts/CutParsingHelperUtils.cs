/*
 * Static helpers that measure and classify the cuts of a parsed beam in Revit geometry. Most of
 * them turn a CutPosition into the bounding planes, faces or edges beside it or across from it,
 * then measure distances, depths and lengths from a cut's faces. The rest cast long lines from
 * points or face centres to test whether they cross other faces. The methods keep no shared state
 * and can be called in any order; several return extra results through ref parameters. Most catch
 * every exception and return a fixed fallback instead: 0, null, an empty list, true or false,
 * depending on the method.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using MeldaBex.GeometryAnalyzer.Models;
using MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts.CutTypes;
using MeldaBex.GeometryAnalyzer.ValueObjects;
using MeldaBex.Geometry;
using MeldaBex.GeometryAnalyzer.Enums;
using MeldaBex.Utilities;
using MeldaBex.Geometry.Comparers;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts
{
    /// <summary>
    /// Every member is static and the class has no fields, so calls never affect each other.
    /// </summary>
    public class CutParsingHelperUtils
    {
        /// <summary>
        /// Maps the four long sides to numbers: Front 1, Bottom 2, Back 3, Top 4. Left, Right and
        /// any other value fall through to -1.
        /// </summary>
        public static int GetRederenceSide(CutPosition position)
        {
            if(position == CutPosition.Bottom)
            {
                return 2;
            }
            else if (position == CutPosition.Top)
            {
                return 4;
            }
            else if (position == CutPosition.Back)
            {
                return 3;
            }
            else if (position == CutPosition.Front)
            {
                return 1;
            }
            return -1;
        }

        /// <summary>
        /// Thin wrapper used by the curve overload below, which passes it the point where a curve
        /// crosses the Top or Back plane.
        /// </summary>
        public static double DistanceFromStart(XYZ p, Plane startPlane)
        {    
            // The sign follows the start plane's normal: points behind the plane, inside a beam
            // whose planes face outward, give positive distances.
            return PlaneUtils.GetDistanceToPlaneWithRegardOfPlaneNormal(p, startPlane);
        }
        /// <summary>
        /// Finds where the curve crosses the Top plane, or the Back plane if it misses Top, and
        /// returns that point's signed distance from the start plane. 0 is returned when neither
        /// plane is hit and also when any call throws, as well as for a point lying on the start
        /// plane.
        /// </summary>
        public static double DistanceFromStart(Curve curve, BoundingPlanes bp)
        {
            try
            {
                var intersRef = IntersectionUtils.CurvePlaneIntersection(curve, bp.Top, true);

                if (intersRef == null)
                {
                    intersRef = IntersectionUtils.CurvePlaneIntersection(curve, bp.Back, true);
                }

                if (intersRef != null)
                {
                    return DistanceFromStart(intersRef, bp.StartPlaneForDistance);
                }
            }
            catch { }
            return 0;
        }

        /// <summary>
        /// Uses the same Top-then-Back search as DistanceFromStart, but measures to the Left plane
        /// instead of the start plane, and the result is never negative. fenceIntersection is
        /// overwritten on every call: it ends up null when neither plane is hit. If a later call
        /// throws, it keeps whatever point was already found.
        /// </summary>
        public static Double DistanceFromStartWithRef(Curve curve, BoundingPlanes bp, ref XYZ fenceIntersection)
        {
            try
            {
                fenceIntersection = IntersectionUtils.CurvePlaneIntersection(curve, bp.Top, true);

                if (fenceIntersection == null)
                {
                    fenceIntersection = IntersectionUtils.CurvePlaneIntersection(curve, bp.Back, true);
                }

                if (fenceIntersection != null)
                {
                    // The distance between a point and its projection onto a plane is the
                    // perpendicular distance, so a point 0.4 from Left gives 0.4 on either side of
                    // the plane.
                    var projection = ProjectionUtils.PointProjectionOnPlane(bp.Left, fenceIntersection);

                    return fenceIntersection.DistanceTo(projection);
                }
            }
            catch { }
            return 0;
        }

        /// <summary>
        /// Passes only when every loop edge that belongs to a cut face lies on a face standing
        /// perpendicular to the position plane, meaning the face normal is at π/2 to the plane
        /// normal. Edges with no matching face, faces with a null F, and angle checks that throw
        /// are all skipped, so they count as passing. An empty edge list gives true; an exception
        /// outside the per-edge check gives false.
        /// </summary>
        public static bool CheckIfFacesOfEdgesArePerpendicularToPositionPlane(
            List<Edge> loopEdges,
            List<FaceInfo> cutFaces,
            Plane cutPositionPlane)
        {

            try
            {
                foreach (Edge edge in loopEdges)
                {
                    var f = FaceInfo.FindFaceByEdge(cutFaces, edge);

                    if (f != null)
                    {
                        if (f.F != null)
                        {
                            try
                            {
                                if(!DoubleUtilities.IsDoublesEqual(AngleUtils.GetRealAngle(cutPositionPlane.Normal, f.N),
                                    System.Math.PI/2))
                                {
                                    return false;
                                }
                            }
                            catch { }

                        }
                    }

                }

                return true;
            }
            catch { }
            return false;
        }
        
        /// <summary>
        /// Returns one side plane and writes the opposite side into crossMeas2Plane. For Back and
        /// Front, the pair is the reverse of the one GetCutSidePlanes gives: Back here gives Top
        /// then Bottom. Left, Right and other values return null and leave crossMeas2Plane
        /// unchanged.
        /// </summary>
        public static Plane GetPlaneForOpeningCenterDistanceFromSide(IParsedBeam beamData, CutPosition position, ref Plane crossMeas2Plane)
        {
            Plane result = null;
            if (position == CutPosition.Bottom)
            {
                result = beamData.BP.GetBoundingPlaneByPosition(CutPosition.Back);
                crossMeas2Plane = beamData.BP.GetBoundingPlaneByPosition(CutPosition.Front);
            }
            else if (position == CutPosition.Top)
            {
                result = beamData.BP.GetBoundingPlaneByPosition(CutPosition.Front);
                crossMeas2Plane = beamData.BP.GetBoundingPlaneByPosition(CutPosition.Back);
            }
            else if (position == CutPosition.Back)
            {
                result = beamData.BP.GetBoundingPlaneByPosition(CutPosition.Top);
                crossMeas2Plane = beamData.BP.GetBoundingPlaneByPosition(CutPosition.Bottom);
            }
            else if (position == CutPosition.Front)
            {
                result = beamData.BP.GetBoundingPlaneByPosition(CutPosition.Bottom);
                crossMeas2Plane = beamData.BP.GetBoundingPlaneByPosition(CutPosition.Top);
            }

            return result;
        }

        /// <summary>
        /// Measures how far a cut extends along the beam axis. All cut-face points are sorted along
        /// the location-line direction, and the two extreme points are dropped perpendicularly onto
        /// the unbounded location line. The result is the distance between those two foot points:
        /// feet at 0.2 and 1.5 along the line give 1.3. An empty point list or any exception gives
        /// 0.
        /// </summary>
        public static double CalculateCutLenghtByLocationLine(
            IParsedBeam beamData,
            CutTypes.ICut cut)
        {
            double result = 0;

            try
            {
                var pointList = FaceInfo.CollectAllCutFacesPoints(cut.CutData.CutFaces);

                if (!CollectionUtils.IsNullOrEmptyIList(pointList))
                {
                    var comparer = new XYZ_ByDirectionComparer(beamData.LoctionLineDirection());

                    // Whichever way the comparer orders the points, the first and last are the two
                    // extremes along the direction, so the distance comes out the same.
                    pointList.Sort(comparer);

                    // Making the line unbound lets points that lie beyond the beam line's own ends
                    // still project onto it.
                    var locationLine = LineUtils.MakeLineUnbound(beamData.LC_by_Solids as Line);

                    var firstProjection = ProjectionUtils.GetPointProjectedWith90Deg(locationLine, pointList.First());

                    var lastProjection = ProjectionUtils.GetPointProjectedWith90Deg(locationLine, pointList.Last());

                    result = firstProjection.DistanceTo(lastProjection);
                }

            }
            catch { }

            return result;
        }

        /// <summary>
        /// Takes the first point after sorting the cut-face points by the bounding plane's normal
        /// as the deepest point. The depth is that point's perpendicular distance to the plane, so
        /// it is never negative, and which point comes first depends on the comparer's order along
        /// the normal. deepestPoint is written only when points exist; otherwise it is left
        /// unchanged and 0 is returned.
        /// </summary>
        public static double CalculateDepth(List<FaceInfo> cutFaces,
            Plane cutBoundingPlane,
            ref XYZ deepestPoint)
        {
            double result = 0;

            try
            {
                var cutFacePoints = FaceInfo.CollectAllCutFacesPoints(cutFaces);

                if (!CollectionUtils.IsNullOrEmptyIList(cutFacePoints))
                {
                    var comparer = new XYZ_ByDirectionComparer(cutBoundingPlane.Normal);

                    cutFacePoints.Sort(comparer);

                    deepestPoint = cutFacePoints.First();

                    var proj = ProjectionUtils.PointProjectionOnPlane(
                        cutBoundingPlane,
                        deepestPoint);

                    result = deepestPoint.DistanceTo(proj);
                }

            }
            catch { }

            return result;
        }

        /// <summary>
        /// Gives the same plane as GetPlaneForOpeningCenterDistanceFromSide for each of the four
        /// long sides, but reads the BP properties directly and reports which side it chose through
        /// boundingPlanePosition. Left, Right and other values return null and leave the ref
        /// unchanged.
        /// </summary>
        public static Plane GetPlaneForLapCutForDistanceCalculation(IParsedBeam BeamData,
            CutPosition position,
            ref CutPosition boundingPlanePosition)
        {
            if (position == CutPosition.Bottom)
            { 
                boundingPlanePosition = CutPosition.Back;
                return BeamData.BP.Back;
            }
            else if (position == CutPosition.Top)
            {
                boundingPlanePosition = CutPosition.Front;
                return BeamData.BP.Front;
            }
            else if (position == CutPosition.Back)
            {
                boundingPlanePosition = CutPosition.Top;
                return BeamData.BP.Top;
            }
            else if (position == CutPosition.Front)
            {
                boundingPlanePosition = CutPosition.Bottom;
                return BeamData.BP.Bottom;
            }

            return null;
        }

        /// <summary>
        /// Pairs every one of the six positions with the face opposite it: Bottom/Top, Back/Front,
        /// Left/Right. The chosen position is also written to the ref. Any other value returns null
        /// without touching the ref.
        /// </summary>
        public static Plane GetOpositePlane(IParsedBeam BeamData,
            CutPosition position,
            ref CutPosition boundingPlaneForDistanceOpositePosition)
        {
            if (position == CutPosition.Bottom)
            {
                boundingPlaneForDistanceOpositePosition = CutPosition.Top;
                return BeamData.BP.Top;
            }
            if (position == CutPosition.Top)
            {
                boundingPlaneForDistanceOpositePosition = CutPosition.Bottom;
                return BeamData.BP.Bottom;
            }
            if (position == CutPosition.Back)
            {
                boundingPlaneForDistanceOpositePosition = CutPosition.Front;
                return BeamData.BP.Front;
            }
            if (position == CutPosition.Front)
            {
                boundingPlaneForDistanceOpositePosition = CutPosition.Back;
                return BeamData.BP.Back;
            }
            if (position == CutPosition.Left)
            {
                boundingPlaneForDistanceOpositePosition = CutPosition.Right;
                return BeamData.BP.Right;
            }
            if (position == CutPosition.Right)
            {
                boundingPlaneForDistanceOpositePosition = CutPosition.Left;
                return BeamData.BP.Left;
            }

            return null;
        }

        /// <summary>
        /// Top and Bottom cuts measure their angle against the Front plane; Back and Front cuts
        /// measure against the Bottom plane. Left, Right and other values give null.
        /// </summary>
        public static Plane GetPlaneForAngle(IParsedBeam beamM, CutPosition position)
        {
            if (position == CutPosition.Bottom || position == CutPosition.Top)
            {
                return beamM.BP.Front;
            }
            if (position == CutPosition.Back || position == CutPosition.Front)
            {
                return beamM.BP.Bottom;
            }

            return null;
        }

        /// <summary>
        /// Sets the two planes that flank a cut on a long side. For Left, Right or any other value,
        /// neither ref is assigned, so the caller's earlier values stay in place.
        /// </summary>
        public static void GetCutSidePlanes(CutPosition currentCutPos, BoundingPlanes bp,
            ref Plane cutSide1Plane, ref Plane cutSide2Plane)
        {
            if (currentCutPos == CutPosition.Bottom)
            {
                cutSide1Plane = bp.GetBoundingPlaneByPosition(CutPosition.Back);
                cutSide2Plane = bp.GetBoundingPlaneByPosition(CutPosition.Front);

            }
            else if (currentCutPos == CutPosition.Top)
            {
                cutSide1Plane = bp.GetBoundingPlaneByPosition(CutPosition.Front);
                cutSide2Plane = bp.GetBoundingPlaneByPosition(CutPosition.Back);
            }
            else if (currentCutPos == CutPosition.Back)
            {
                cutSide1Plane = bp.GetBoundingPlaneByPosition(CutPosition.Bottom);
                cutSide2Plane = bp.GetBoundingPlaneByPosition(CutPosition.Top);

            }
            else if (currentCutPos == CutPosition.Front)
            {
                cutSide1Plane = bp.GetBoundingPlaneByPosition(CutPosition.Top);
                cutSide2Plane = bp.GetBoundingPlaneByPosition(CutPosition.Bottom);
            }
        }

        /// <summary>
        /// Uses the same side mapping as GetCutSidePlanes, and also collects the cut-face edges
        /// shared with the bounding faces on each of those sides. Positions outside the four long
        /// sides leave all four refs unchanged.
        /// </summary>
        public static void GetCutSideEdges(
            BoundingFaces bf,
            BoundingPlanes bp,
            CutPosition currentCutPos,
            List<CutPosition> cutSides,
            List<FaceInfo> cutFaces,
            ref List<Edge> cutSide1Edges,
            ref List<Edge> cutSide2Edges,
            ref Plane cutSide1Plane,
            ref Plane cutSide2Plane)
        {
            if (currentCutPos == CutPosition.Bottom)
            {
                cutSide1Edges = FindEdgesOnBoundigFacesByPosition(bf, CutPosition.Back, cutFaces);
                cutSide2Edges = FindEdgesOnBoundigFacesByPosition(bf, CutPosition.Front, cutFaces);

                cutSide1Plane = bp.GetBoundingPlaneByPosition(CutPosition.Back);
                cutSide2Plane = bp.GetBoundingPlaneByPosition(CutPosition.Front);
            }
            else if (currentCutPos == CutPosition.Top)
            {
                cutSide1Edges = FindEdgesOnBoundigFacesByPosition(bf, CutPosition.Front, cutFaces);
                cutSide2Edges = FindEdgesOnBoundigFacesByPosition(bf, CutPosition.Back, cutFaces);

                cutSide1Plane = bp.GetBoundingPlaneByPosition(CutPosition.Front);
                cutSide2Plane = bp.GetBoundingPlaneByPosition(CutPosition.Back);
            }
            else if (currentCutPos == CutPosition.Back)
            {
                cutSide1Edges = FindEdgesOnBoundigFacesByPosition(bf, CutPosition.Bottom, cutFaces);
                cutSide2Edges = FindEdgesOnBoundigFacesByPosition(bf, CutPosition.Top, cutFaces);

                cutSide1Plane = bp.GetBoundingPlaneByPosition(CutPosition.Bottom);
                cutSide2Plane = bp.GetBoundingPlaneByPosition(CutPosition.Top);

            }
            else if (currentCutPos == CutPosition.Front)
            {
                cutSide1Edges = FindEdgesOnBoundigFacesByPosition(bf, CutPosition.Top, cutFaces);
                cutSide2Edges = FindEdgesOnBoundigFacesByPosition(bf, CutPosition.Bottom, cutFaces);

                cutSide1Plane = bp.GetBoundingPlaneByPosition(CutPosition.Top);
                cutSide2Plane = bp.GetBoundingPlaneByPosition(CutPosition.Bottom);
            }
        }

        /// <summary>
        /// Casts a line from the face centre C along dir, 1,000,000 times dir's length long, and
        /// tests it against every other face, telling faces apart by GUID. A face counts as hit
        /// when one of its hit points is neither the centre itself (tolerance 0.0001) nor on the
        /// start face, and also some hit point lies off all of that face's edges (tolerance 0.001).
        /// The two checks run separately, so they may be satisfied by different points. No faces
        /// gives false; an exception gives true.
        /// </summary>
        public static bool IsUnboundLineFromFaceCenterIntersecting(FaceInfo fi, XYZ dir, List<FaceInfo> faces, Document doc = null)
        {
            try
            {
                var unbLine = LineUtils.NewLine(fi.C, fi.C + dir * 1000000, true);

                foreach (var fiOther in faces)
                {
                    if (fiOther.GUID != fi.GUID)
                    {
                        var intersectionPoints = IntersectionUtils.FindIntersectionMethod(unbLine, fiOther.F);

                        if (!CollectionUtils.IsNullOrEmptyIList(intersectionPoints))
                        {
                            if (intersectionPoints.Any(x => !PointUtils.IsTwoPointsEqualByDoubleComparison(x, fi.C, 0.0001) &&
                                            !PointUtils.IsPointOnFaceByPointDoubleCompare(fi.F, x)) &&
                                intersectionPoints.Any(x => !fiOther.EdgesAll.Any(e => CurveUtils.IsOnCurve(e.AsCurve(), x, 0.001))))
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
            catch { }
            return true;
        }

        /// <summary>
        /// Same cast as the method above, but only the off-edge test is applied. A hit at the
        /// centre or on the start face's own surface therefore still counts. An exception returns
        /// true.
        /// </summary>
        public static bool IsLenghtenedLineFromFaceCenterIntersecting(FaceInfo fi, XYZ dir, List<FaceInfo> faces)
        {
            try
            {
                var lengthenedLine = LineUtils.NewLine(fi.C, fi.C + dir * 1000000, true);

                foreach (var fiOther in faces)
                {
                    if (fiOther.GUID != fi.GUID)
                    {
                        var intersectionPoints = IntersectionUtils.FindIntersectionMethod(lengthenedLine, fiOther.F);

                        if (!CollectionUtils.IsNullOrEmptyIList(intersectionPoints))
                        {
                            if (intersectionPoints.Any(x => !fiOther.EdgesAll.Any(e => CurveUtils.IsOnCurve(e.AsCurve(), x, 0.001))))
                            {
                                return true;
                            }
                        }
                    }
                }

                return false;
            }
            catch { }
            return true;
        }

        /// <summary>
        /// Chooses the bounding-face list for the position and returns the cut-face edges shared
        /// with it. An unknown position gives null rather than an empty list.
        /// </summary>
        public static List<Edge> FindEdgesOnBoundigFacesByPosition(BoundingFaces bf,
            CutPosition position,
            List<FaceInfo> faces)
        {
            if (position == CutPosition.Bottom)
            {
                return FindEdgesWhichAreConnectedToFaces(bf.BottomFaces, faces);
            }
            else if (position == CutPosition.Top)
            {
                return FindEdgesWhichAreConnectedToFaces(bf.TopFaces, faces);
            }
            else if (position == CutPosition.Back)
            {
                return FindEdgesWhichAreConnectedToFaces(bf.BackFaces, faces);
            }
            else if (position == CutPosition.Front)
            {
                return FindEdgesWhichAreConnectedToFaces(bf.FrontFaces, faces);
            }
            else if (position == CutPosition.Left)
            {
                return FindEdgesWhichAreConnectedToFaces(bf.LeftFaces, faces);
            }
            else if (position == CutPosition.Right)
            {
                return FindEdgesWhichAreConnectedToFaces(bf.RightFaces, faces);
            }

            return null;
        }

        /// <summary>
        /// Keeps each edge of a cut face that EdgeUtils.IsEqual matches against some edge of any
        /// bounding face. Nothing is removed as a duplicate: an edge matched through two cut faces
        /// is added twice. If something throws, the edges gathered up to that point are returned.
        /// </summary>
        public static List<Edge> FindEdgesWhichAreConnectedToFaces(
            List<FaceInfo> boundingFaces,
            List<FaceInfo> faces)
        {
            List<Edge> result = new List<Edge>();
            try
            {
                foreach (var f in faces)
                {
                    var edgesOnProfileeBoundFace = f.EdgesAll.FindAll(
                                e => boundingFaces.Any(bF => bF.EdgesAll.Any(me => EdgeUtils.IsEqual(e, me))));

                    if (!CollectionUtils.IsNullOrEmptyIList(edgesOnProfileeBoundFace))
                    {
                        result.AddRange(edgesOnProfileeBoundFace);
                    }
                }
            }
            catch { }
            return result;
        }

        /// <summary>
        /// Same off-edge hit test as IsLenghtenedLineFromFaceCenterIntersecting, but it uses the
        /// caller's line as given and checks every face, with none excluded. An empty face list
        /// gives false; an exception gives true.
        /// </summary>
        public static bool IsLineIntersectingAnyFaceNotOnEdge(Line hitTestLine, List<FaceInfo> faces)
        {
            try
            {
                foreach (var fiOther in faces)
                {
                    var intersectionPoints = IntersectionUtils.FindIntersectionMethod(hitTestLine, fiOther.F);

                    if (!CollectionUtils.IsNullOrEmptyIList(intersectionPoints))
                    {
                        if (intersectionPoints.Any(x => !fiOther.EdgesAll.Any(e => CurveUtils.IsOnCurve(e.AsCurve(), x, 0.001))))
                        {
                            return true;
                        }
                    }
                }
                return false;

            }
            catch { }
            return true;
        }

        /// <summary>
        /// Takes the points of the uncut beam's lines and hands them to PointUtils.FindPoint with
        /// the two directions and the layer plane's normal. Only the normal of layerPlane is used.
        /// </summary>
        public static XYZ FindCorner(IParsedBeam beamModel, XYZ leftToRightDir, XYZ bottomToTopDir, Plane layerPlane)
        {
            var allPoints = LineUtils.GetPointsOfCurves(beamModel.BP.BeamUncutedLines);

            return PointUtils.FindPoint(allPoints, leftToRightDir, bottomToTopDir, layerPlane.Normal);
        }

        /// <summary>
        /// Looks for where a cut's floor lies below the insertion point. The default answer is the
        /// insertion point projected onto the opposite plane, with goesThrough set to true. The
        /// first cut face, in list order, that the depth line crosses exactly once replaces it and
        /// sets goesThrough to false. For example, with the floor 0.3 below, that floor point is
        /// returned. Faces hit zero times or two or more times are ignored, and a face that throws
        /// is skipped.
        /// </summary>
        public static XYZ CalculateDepthPoint(XYZ insertionPoint,
            Plane cutPositionPlane,
            Plane opositeCutPositionPlane,
            List<FaceInfo> cutFaces,
            ref bool goesThrough)
        {
            // The line runs 1000 units against the cut plane's normal, so faces farther than that
            // from the insertion point are never reached.
            var depthLineEnd = insertionPoint + cutPositionPlane.Normal.Negate() * 1000;
            var depthLine = LineUtils.NewLine(insertionPoint, depthLineEnd, true);
            XYZ depthPoint = ProjectionUtils.PointProjectionOnPlane(opositeCutPositionPlane, insertionPoint);

            goesThrough = true;
            foreach (FaceInfo f in cutFaces)
            {
                try
                {
                    var resultAll = IntersectionUtils.FindIntersectionMethod(depthLine, f.F);

                    if (!CollectionUtils.IsNullOrEmptyIList(resultAll))
                    {
                        if (resultAll.Count == 1)
                        {
                            depthPoint = resultAll[0];
                            goesThrough = false;
                            break;
                        }
                    }

                }
                catch { }
            }

            return depthPoint;
        }
        public static void GetWHCurves(List<Curve> possibleWHCurves, List<Curve> curves, ref Curve lenghtCurveCenter, ref Curve widthCurveCenter)
        {
            var c1 = possibleWHCurves[0];
            var c2 = possibleWHCurves[1];

            var c11 = curves.Find(x => x is Line && !CurveUtils.IsCurvesEqualAnyDirection(x, c1, 0.0001)
                                                                 && !CurveUtils.IsCurvesEqualAnyDirection(x, c2, 0.0001)
                                                                 && CurveUtils.AreParallel(x, c1, 0.01));

            var c22 = curves.Find(x => x is Line && !CurveUtils.IsCurvesEqualAnyDirection(x, c1, 0.0001)
                                                                 && !CurveUtils.IsCurvesEqualAnyDirection(x, c2, 0.0001)
                                                                 && CurveUtils.AreParallel(x, c2, 0.01));

            if (c11 != null && c22 != null)
            {
                var c1Mid = CurveUtils.GetMiddlePointOfCurve(c1);

                var c11Mid = CurveUtils.GetMiddlePointOfCurve(c11);

                var dist1 = c1Mid.DistanceTo(c11Mid);

                var c2Mid = CurveUtils.GetMiddlePointOfCurve(c2);

                var c22Mid = CurveUtils.GetMiddlePointOfCurve(c22);

                var dist2 = c2Mid.DistanceTo(c22Mid);

                // A tie produces the same assignment as dist1 > dist2, so c1's pair becomes the
                // length.
                if (DoubleUtilities.IsDoublesEqual(dist1, dist2))
                {
                    lenghtCurveCenter = LineUtils.NewLineBound(c1Mid, c11Mid);
                    widthCurveCenter = LineUtils.NewLineBound(c2Mid, c22Mid);
                }
                else if (dist1 > dist2)
                {
                    lenghtCurveCenter = LineUtils.NewLineBound(c1Mid, c11Mid);
                    widthCurveCenter = LineUtils.NewLineBound(c2Mid, c22Mid);
                }
                else
                {
                    lenghtCurveCenter = LineUtils.NewLineBound(c2Mid, c22Mid);
                    widthCurveCenter = LineUtils.NewLineBound(c1Mid, c11Mid);
                }
            }
        }

        /// <summary>
        /// Intersects every edge of the face with the plane and joins the two points farthest apart
        /// into a bounded line, which traces the face across the plane. It returns null when no
        /// point or pair is found, or when any call throws.
        /// </summary>
        public static Line FindFacePlaneIntersectionCurveByEdges(FaceInfo cutFace, Plane profileReadPlane)
        {
            try
            {
                var intersectionPoints = IntersectionUtils.CurvePlaneIntersection(cutFace.EdgesAll.GetEdgesAsCurves(), profileReadPlane, false);

                if (!CollectionUtils.IsNullOrEmptyIList(intersectionPoints))
                {
                    var mostDistantPoints = intersectionPoints.GetMostDistantTwoPoints();

                    if (!CollectionUtils.IsNullOrEmptyIList(mostDistantPoints))
                    {
                        return LineUtils.NewLineBound(mostDistantPoints[0], mostDistantPoints[1]);
                    }
                }

            }
            catch { }
            return null;
        }
    }
}
