/*
 * Recognizes a one-sided hip or valley birdsmouth notch formed by two planar cut faces on a parsed
 * beam and turns it into a single BirdMouthHipValley cut. CalculateInitialInfo checks the two
 * faces against the beam's bounding planes and returns the position plane, angle plane, main face
 * and bevel angle, or null if any check fails. Calculate uses that result to place the notch point
 * and derive the distance from start, ridge height, right angle and purlin widths.
 * CalculateInitialInfo also writes the recognized side into cut.Position, so Calculate must call
 * it before copying that property onto the result.
 */
using MeldaBex.Geometry;
using MeldaBex.GeometryAnalyzer.Enums;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts.CutTypes;
using MeldaBex.GeometryAnalyzer.Models;
using MeldaBex.Utilities;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using MeldaBex.Revit.UnitUtilities;
namespace MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts
{
    public class HipValleyOneSideBirdMouthCutHundegger : ICutParser
    {
        /// <summary>
        /// Returns a list with one birdsmouth cut, or an empty list when the geometry is not
        /// recognized, the right angle is a right angle, or any step throws.
        /// </summary>
        public List<ICut> Calculate(IParsedBeam beamM, CutInfo cut)
        {
            try
            {
                // A null result means the face pair failed one of the shape checks, so no cut is
                // produced.
                var initialInfo = CalculateInitialInfo(beamM, cut);
                if (initialInfo == null)
                    return new List<ICut>();
                // The beam plane facing opposite the angle plane bounds the main face on its other
                // side; its edges are used later for the purlin width.
                Plane other = beamM.BP.FindPlaneByNormal(initialInfo.AnglePlane.Normal.Negate());
                // The main face normal is measured against the position plane normal around the
                // angle plane normal; this angle picks the orientation below.
                double angle = initialInfo.MainFI.N.AngleOnPlaneTo(initialInfo.PositionPlane.Normal, initialInfo.AnglePlane.Normal);
                FaceInfo mainFace = initialInfo.MainFI;
                // Both edge sets must be non-empty, otherwise there is no notch point or far side
                // to measure from and nothing is returned.
                List<Edge> edges = mainFace.ExtractEagesOnPlane(initialInfo.AnglePlane);
                List<Edge> secondEdges = mainFace.ExtractEagesOnPlane(other);
                if (!edges.IsNullOrEmptyIList() && !secondEdges.IsNullOrEmptyIList())
                {
                    List<XYZ> points = CurveUtils.GetPointsOfCurves(EdgeUtils.GetEdgesAsCurves(edges), false, true, false);
                    if (!points.IsNullOrEmptyIList())
                    {
                        // Points are sorted along the negated position plane normal and the last
                        // one is taken as the notch point.
                        points = PointUtils.SortPointsInDirection(points, initialInfo.PositionPlane.Normal.Negate());
                        XYZ notchPoint = points.Last();
                        // Nudges the notch point by 0.001 along the beam's right normal before any
                        // distances are measured from it.
                        notchPoint += 0.001 * beamM.BP.Right.Normal;
                        var direction = VectorDirection.Vertical;
                        // A main face angle below a right angle (for example 60 degrees) gives a
                        // diagonal orientation; 90 degrees or more stays vertical.
                        if (angle < Constants.HALF_PI)
                            direction = VectorDirection.Diagonal;
                        if (notchPoint != null)
                        {
                            double distanceFromStart = CutParsingHelperUtils.DistanceFromStart(notchPoint, beamM.BP.StartPlaneForDistance);
                            // Ridge height is the perpendicular distance from the notch point to
                            // the position plane, found via its projection onto that plane.
                            double ridgeHeight = notchPoint.DistanceTo(ProjectionUtils.PointProjectionOnPlane(initialInfo.PositionPlane, notchPoint));
                            // The connection line is lengthened by 1000000 at both ends so it
                            // reaches both the angle plane and the opposite plane.
                            Line extendedConnectionLine = LineUtils.LengthenLine(initialInfo.ConnectionLine, 1000000, 1000000);
                            XYZ intResLeft = IntersectionUtils.CurvePlaneIntersection(extendedConnectionLine, initialInfo.AnglePlane, false);
                            XYZ intResRight = IntersectionUtils.CurvePlaneIntersection(extendedConnectionLine, other, false);
                            // Runs from where the extended connection line meets the angle plane
                            // to where it meets the opposite plane.
                            XYZ rightVector = VectorUtils.GetVector(intResLeft, intResRight);
                            CutType type = CutType.HipRafterBirdsmouth;
                            // Angle of that vector from the beam's right normal, measured around
                            // the main face normal; it decides hip versus valley.
                            double angleRight = beamM.BP.Right.Normal.AngleOnPlaneTo(rightVector, mainFace.N);
                            // When this angle equals a right angle within tolerance, no cut is
                            // built and the method falls through to the empty list.
                            if (!DoubleUtilities.IsDoublesEqual(angleRight, Constants.HALF_PI))
                            {
                                // Above a right angle the notch is treated as a valley, and the
                                // angle is measured again from the vector to the negated right
                                // normal instead.
                                if (angleRight > Constants.HALF_PI)
                                {
                                    type = CutType.ValleyRafterBirdsmouth;
                                    angleRight = rightVector.AngleOnPlaneTo(beamM.BP.Right.Normal.Negate(), mainFace.N);
                                }
                                BirdMouthHipValley bird = new BirdMouthHipValley(cut);
                                bird.Orientation = direction;
                                bird.DistanceFromStart = CutParsingHelperUtils.DistanceFromStart(notchPoint, beamM.BP.StartPlaneForDistance);
                                bird.Type = type;
                                bird.CutPosition = cut.Position;
                                bird.Bevel = initialInfo.BevelAngle;
                                bird.AngleRight = angleRight;
                                bird.CutCenterDistanceFromRightSide = 0;
                                bird.RidgeHeight = ridgeHeight;
                                PointUtils.SortPointsInDirection(EdgeUtils.GetPoints(edges), beamM.BP.Right.Normal);
                                PointUtils.SortPointsInDirection(EdgeUtils.GetPoints(secondEdges), beamM.BP.Right.Normal);
                                // Unbounded line through the point of the opposite-plane edges
                                // farthest from the notch point, running parallel to the
                                // connection line.
                                Line farthestPointLine = LineUtils.NewLineUnbound(PointUtils.GetMostDistantPoint(EdgeUtils.GetPoints(secondEdges), notchPoint), VectorUtils.GetVectorOfCurve(initialInfo.ConnectionLine));
                                // Purlin width is the perpendicular distance from the notch point
                                // to that line.
                                bird.PurlinRight = notchPoint.DistanceTo(ProjectionUtils.GetPointProjectedWith90Deg(farthestPointLine, notchPoint));
                                // One-sided notch: the left width is set to the same value as the
                                // right.
                                bird.PurlinLeft = bird.PurlinRight;
                                return new List<ICut> { bird };
                            }
                        }
                    }
                }
            }
            catch { }
            // Reached after any failed check or a swallowed exception.
            return new List<ICut>();
        }
        /// <summary>
        /// Validates the two cut faces as a one-sided birdsmouth and returns its geometry; returns
        /// null on the first check that fails and sets cut.Position only on success.
        /// </summary>
        internal static OneSidedBirdInitialInfo CalculateInitialInfo(IParsedBeam beam, CutInfo cut)
        {
            OneSidedBirdInitialInfo retVal = null;
            // Exactly two cut faces are required and both must be planar.
            if (cut.CutFaces.All(f => f.F is PlanarFace) && cut.CutFaces.Count == 2)
            {
                // The shared edge of the two faces must exist and be a straight line.
                Edge connectionEdge = FaceInfo.GetConnectionEdge(cut.CutFaces[0], cut.CutFaces[1]);
                if (connectionEdge != null && connectionEdge.AsCurve() is Line)
                {
                    Line connectionLine = connectionEdge.AsCurve() as Line;
                    Curve projectedCurve = ProjectionUtils.CurveProjectionOnPlane(connectionEdge.AsCurve(), beam.BP.Left);
                    // A connection line parallel to any side plane normal, in either direction,
                    // rejects the cut.
                    bool intersectWithSide = beam.BP.SidePlanes.Any(x => VectorUtils.IsVectorsEqualAnySideByPointCompare(x.Normal, VectorUtils.GetVectorOfCurve(connectionLine)));
                    if (!intersectWithSide)
                    {
                        Line lengthenConnectionLine = LineUtils.LengthenLine(connectionLine, 1000000, 1000000);
                        // The lengthened connection line must not pass through any beam face
                        // except along its edges.
                        bool isLengthenIntersectsFaces = CutParsingHelperUtils.IsLineIntersectingAnyFaceNotOnEdge(lengthenConnectionLine, beam.Faces);
                        if (!isLengthenIntersectsFaces)
                        {
                            List<Tuple<CutPosition, Plane>> intersectigPlanesByConnectioEdge = beam.BP.FindIntersectingPlanes(lengthenConnectionLine, true);
                            // The lengthened line must hit exactly two beam planes, and their
                            // normals must be opposite within 0.0001, so it crosses the beam from
                            // one face to the opposite one.
                            if (intersectigPlanesByConnectioEdge.Count == 2
                                && PointUtils.IsTwoPointsEqualByDoubleComparison(intersectigPlanesByConnectioEdge[0].Item2.Normal, intersectigPlanesByConnectioEdge[1].Item2.Normal.Negate(), 0.0001))
                            {

                                FaceInfo fl = cut.CutFaces[0];
                                FaceInfo fr = cut.CutFaces[1];
                                XYZ vonFL = null;
                                XYZ vonFR = null;
                                // Fills vonFL and vonFR with in-face direction vectors for the two
                                // connected faces, using the document's short curve tolerance.
                                FaceInfo.GetVectorsOnConnectedFaces(fl, fr, ref vonFL, ref vonFR, beam.Beam.Document.Application.ShortCurveTolerance);
                                // For each face, a ray from its point C along its normal and
                                // another along its in-face vector, each 1000000 long, collect the
                                // beam planes they hit.
                                Line leftNormalRay = LineUtils.NewLineBound(cut.CutFaces[0].C, cut.CutFaces[0].C + cut.CutFaces[0].N * 1000000);
                                Line rightNormalRay = LineUtils.NewLineBound(cut.CutFaces[1].C, cut.CutFaces[1].C + cut.CutFaces[1].N * 1000000);
                                Line leftInFaceRay = LineUtils.NewLineBound(cut.CutFaces[0].C, cut.CutFaces[0].C + vonFL * 1000000);
                                Line rightInFaceRay = LineUtils.NewLineBound(cut.CutFaces[1].C, cut.CutFaces[1].C + vonFR * 1000000);
                                List<Tuple<CutPosition, Plane>> leftRayPlanes = beam.BP.FindIntersectingPlanes(leftNormalRay, true);
                                List<Tuple<CutPosition, Plane>> rightRayPlanes = beam.BP.FindIntersectingPlanes(rightNormalRay, true);

                                // Each face's list combines planes hit by its normal ray and by
                                // its in-face ray.
                                leftRayPlanes.AddRange(beam.BP.FindIntersectingPlanes(leftInFaceRay, true));
                                rightRayPlanes.AddRange(beam.BP.FindIntersectingPlanes(rightInFaceRay, true));
                                beam.BP.FindIntersectingPlanes(leftInFaceRay, true);
                                beam.BP.FindIntersectingPlanes(rightInFaceRay, true);
                                if (leftRayPlanes.Count > 0 && rightRayPlanes.Count > 0)
                                {
                                    // Left and right planes are discarded, each position is kept
                                    // only once (the first hit), and positions already crossed by
                                    // the connection line are removed.
                                    leftRayPlanes.RemoveAll(x => x.Item1 == CutPosition.Left || x.Item1 == CutPosition.Right);
                                    rightRayPlanes.RemoveAll(x => x.Item1 == CutPosition.Left || x.Item1 == CutPosition.Right);
                                    leftRayPlanes = leftRayPlanes.GroupBy(p => p.Item1).Select(g => g.First()).ToList();
                                    rightRayPlanes = rightRayPlanes.GroupBy(p => p.Item1).Select(g => g.First()).ToList();
                                    leftRayPlanes.RemoveAll(x => intersectigPlanesByConnectioEdge.Any(y => y.Item1 == x.Item1));
                                    rightRayPlanes.RemoveAll(x => intersectigPlanesByConnectioEdge.Any(y => y.Item1 == x.Item1));
                                    // Positions hit by the rays of both faces; exactly one such
                                    // position must remain, and its plane must have the same
                                    // normal as one of the side planes.
                                    var common = leftRayPlanes.FindAll(x => rightRayPlanes.Find(y => y.Item1 == x.Item1) != null);
                                    if (common.Count == 1 && beam.BP.SidePlanes.Any(x => PointUtils.IsTwoPointsEqual(common[0].Item2.Normal, x.Normal)))
                                    {
                                        Plane posPlane = common[0].Item2;
                                        // The angle plane is obtained from the position plane by a
                                        // helper that works with the beam's right plane.
                                        Plane anglePlane = beam.BP.FindPlaneWith90DegAngleToPlaneInRegardsOfRightPlane(posPlane);
                                        // Both in-face vectors are projected onto the angle plane
                                        // for the left/right and right angle checks.
                                        XYZ vForBevel = VectorUtils.GetVectorOnPlane(vonFL, anglePlane);
                                        XYZ vFRP = VectorUtils.GetVectorOnPlane(vonFR, anglePlane);
                                        // This helper may reorder the faces and projected vectors;
                                        // when it returns true the raw vectors are swapped too, so
                                        // each stays paired with its projection.
                                        if (CutsRecognizer.CutsRecognizeUtils.GetAndDefineLeftRightSides(posPlane.Normal, anglePlane.Normal, ref fl, ref fr, ref vForBevel, ref vFRP))
                                        {
                                            PointUtils.SwapPoints(ref vonFL, ref vonFR);
                                        }
                                        // The two projected vectors must be at a right angle on
                                        // the angle plane.
                                        if (DoubleUtilities.IsDoublesEqual(vForBevel.AngleOnPlaneTo(vFRP, anglePlane.Normal), Constants.HALF_PI))
                                        {
                                            // At least one raw vector must equal its projection,
                                            // meaning it already lies in the angle plane; that
                                            // vector is the one used for the bevel.
                                            if (PointUtils.IsTwoPointsEqual(vonFL, vForBevel) || PointUtils.IsTwoPointsEqual(vonFR, vFRP))
                                            {
                                                XYZ finalVForBevel = PointUtils.IsTwoPointsEqual(vonFL, vForBevel) ? vForBevel : vFRP;
                                                // The face whose normal equals the bevel vector
                                                // becomes the main face, otherwise the second face
                                                // is used.
                                                FaceInfo finalMainFInfo = PointUtils.IsTwoPointsEqual(fl.N, finalVForBevel) ? fl : fr;
                                                XYZ posV = posPlane.Normal;
                                                // Orients the position vector and the bevel vector
                                                // before the bevel angle is measured around the
                                                // angle plane normal.
                                                CutsRecognizer.CutsRecognizeUtils.GetAndDefineLeftRightVectors(posPlane.Normal, anglePlane.Normal, ref posV, ref finalVForBevel);
                                                double bevelAngle = AngleUtils.GetAngleOnPlane(posV, finalVForBevel, anglePlane.Normal);
                                                // The bevel must lie strictly between 0 and a right
                                                // angle: 45 degrees passes, while 0, 90 or 100
                                                // degrees are rejected.
                                                if (bevelAngle < Constants.HALF_PI && !DoubleUtilities.IsDoublesEqual(bevelAngle, Constants.HALF_PI) && !DoubleUtilities.IsDoublesEqual(bevelAngle, 0))
                                                {
                                                    double bevelAngleApi = MyUnit.ConvertFromApiWithRounding(bevelAngle, DisplayUnitType.DUT_DECIMAL_DEGREES, UnitType.UT_Angle, beam.Beam.Document, true, false);
                                                    // Writes the recognized side back into the caller's
                                                    // cut info, which Calculate then copies onto the
                                                    // result.
                                                    cut.Position = common[0].Item1;
                                                    retVal = new OneSidedBirdInitialInfo
                                                    {
                                                        MainFI = finalMainFInfo,
                                                        FL = fl,
                                                        FR = fr,
                                                        ConnectionLine = connectionLine,
                                                        VonFL = vonFL,
                                                        VonFR = vonFR,
                                                        VonFLP = vForBevel,
                                                        VonFRP = vFRP,
                                                        VForBevel = PointUtils.IsTwoPointsEqual(vonFL, vForBevel) ? vForBevel : vFRP,
                                                        PositionPlane = posPlane,
                                                        AnglePlane = anglePlane,
                                                        BevelAngle = bevelAngle
                                                    };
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
            return retVal;
        }
    }
}
