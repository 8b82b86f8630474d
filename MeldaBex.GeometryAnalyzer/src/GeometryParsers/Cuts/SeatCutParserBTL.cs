/*
 * Turns seat-cut geometry found on a beam into machining data. The public Calculate hands the face
 * analysis to GeneralSeatCutParser and then, for each SeatCut it returns, recomputes the angle,
 * scales the length by the sine of that angle and sets the insertion point and its distance from
 * the beam's start plane. The two private builders derive a MachineOperation straight from the cut
 * faces: one handles a cut of two faces, the other a cut of three faces whose outer faces point in
 * opposite directions. Each builder chains plane intersections and projections against the beam's
 * bounding planes and location line, and returns null as soon as any step yields nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using MeldaBex.Geometry;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts.CutTypes;
using MeldaBex.GeometryAnalyzer.Enums;
using MeldaBex.GeometryAnalyzer.Models;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers;
using MeldaBex.Utilities;
using MeldaBex.ElementExtentions;
using MeldaBex.Revit.UnitUtilities;
using Autodesk.Revit.DB.Structure;
using MeldaBex.Geometry.Comparers;
using MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts
{
    /// <summary>
    /// Cut parser for seat cuts. The public entry point post-processes the general parser's
    /// results; the private builders compute the same kind of data from raw faces.
    /// </summary>
    public class SeatCutParserBTL : ICutParser
    {
        /// <summary>
        /// Returns only the SeatCut items of the general parser's result, each with Angle,
        /// CutLenght, InsertionPoint and DistanceFromStart overwritten. Any other cut type in that
        /// result is dropped, so a non-empty result with no SeatCut gives an empty list. An empty
        /// or null result, or any exception, also gives an empty list, never null.
        /// </summary>
        public List<ICut> Calculate(IParsedBeam beamM, CutInfo cut)
        {
            try
            {
                GeneralSeatCutParser csp = new GeneralSeatCutParser();
                // The faces are read once by the general parser; this method only corrects the
                // values that parser produced.
                var cutsReceived = csp.Calculate(beamM, cut);
                if (!CollectionUtils.IsNullOrEmptyIList(cutsReceived))
                {
                    List<ICut> fixedCuts = new List<ICut>();
                    foreach (var item in cutsReceived)
                    {
                        SeatCut sc = item as SeatCut;
                        if (sc != null)
                        {
                            // The angle is measured between the direction of the left-side curve
                            // of the centre face and the normal of the beam's Left bounding plane,
                            // taken on the plane of the centre face's normal. It is therefore a
                            // signed in-plane angle in radians, not an absolute angle between two
                            // vectors.
                            sc.Angle = MeldaBex.Geometry.AngleUtils.GetAngleOnPlane(VectorUtils.GetVectorOfCurve(sc.LeftSideCenterFaceCurve), beamM.BP.Left.Normal, sc.CenterFace.N);
                            // The stored length becomes the projected length. For example, an
                            // Angle of π/2 keeps a length of 2.0 unchanged, while an Angle of π/6
                            // halves it to 1.0. This overwrites the parser's value, so running the
                            // step twice on the same object would shrink the length again.
                            sc.CutLenght = sc.CutLenght * Math.Sin(sc.Angle);
                            // Parameter 0 picks the start end of the left-side centre-face curve
                            // as the reference point, and that point feeds the distance
                            // calculation on the next line.
                            sc.InsertionPoint = CurveUtils.GetEndPoint(sc.LeftSideCenterFaceCurve, 0);
                            sc.DistanceFromStart = CutParsingHelperUtils.DistanceFromStart(sc.InsertionPoint, beamM.BP.StartPlaneForDistance);
                            fixedCuts.Add(sc);
                        }
                    }
                    return fixedCuts;
                }
            }
            catch { }
            // Reached both after a swallowed exception and when the general parser found nothing.
            return new List<ICut>();
        }
        /// <summary>
        /// Builds a seat-cut operation from two faces: a bottom face and a depth face, both
        /// perpendicular to the first cut-side plane. Returns null if any geometric lookup fails.
        /// Unlike the three-face builder it has no try/catch around the whole body, so exceptions
        /// outside the two merge loops propagate to the caller.
        /// </summary>
        private MachineOperation CalculateSeatCutFor2Faces(IParsedBeam BeamData, CutInfo cut)
        {
            Document doc = BeamData.Beam.Document;
            // Collects every beam side the cut faces touch. CheckIfCutGoesThrough may then replace
            // the cut's own Position with one derived from that set, so later lookups use the
            // corrected position.
            var cutPositions = cut.HostSolidData.BF.FindCutPositions(cut.CutFaces);
            var cutPosition = cut.Position;
            CutInfo.CheckIfCutGoesThrough(cut, cutPositions, ref cutPosition);
            var bPlane = BeamData.BP.GetBoundingPlaneByPosition(cutPosition);
            // Edges lying on the bounding faces at this position. When there are two or more, they
            // are sorted along the location line direction so that the first connected group found
            // below is the one closest to the start of that ordering.
            var edges = CutParsingHelperUtils.FindEdgesOnBoundigFacesByPosition(BeamData.BF, cutPosition, cut.CutFaces);
            if (!CollectionUtils.IsNullOrEmptyIList(edges) && edges.Count > 1)
            {
                EdgeByDirectionComparer ebl = new EdgeByDirectionComparer(BeamData.LoctionLineDirection(), doc);
                edges.Sort(ebl);
            }
            List<Edge> cutSideEdges = null;
            List<Edge> cutSideEdges2 = null;
            Plane cutSide1Plane = null;
            Plane cutSide2Plane = null;
            // Fills the two cut-side edge lists and their planes through ref arguments. All four
            // must be non-null and non-empty before the method goes further.
            CutParsingHelperUtils.GetCutSideEdges(BeamData.BF, BeamData.BP, cutPosition, cutPositions, cut.CutFaces, ref cutSideEdges, ref cutSideEdges2, ref cutSide1Plane, ref cutSide2Plane);
            // Requires every cut face to meet the first cut-side plane at π/2 within the
            // IsDoublesEqual tolerance. Any tilted face makes the method return null.
            if (!CollectionUtils.IsNullOrEmptyIList(edges) && !CollectionUtils.IsNullOrEmptyIList(cutSideEdges) && !CollectionUtils.IsNullOrEmptyIList(cutSideEdges2) && cutSide1Plane != null && cutSide2Plane != null && cut.CutFaces.All(cf => AngleUtils.GetRealAngle(cf.N, cutSide1Plane.Normal).IsDoublesEqual(Math.PI / 2.0)))
            {
                var grEdges = EdgeUtils.GroupConnectedEdges(edges);
                if (!CollectionUtils.IsNullOrEmptyIList(grEdges[0]))
                {
                    // The face owning the first edge of the first connected group is treated as
                    // the bottom. The depth face is the first other face by GUID, which assumes
                    // exactly two distinct faces.
                    var bostomFaceInfo = FaceInfo.FindFaceByEdge(cut.CutFaces, grEdges[0].First());

                    var depthFaceInfo = cut.CutFaces.Find(x => x.GUID != bostomFaceInfo.GUID);
                    var connectionEdge = FaceInfo.GetConnectionEdge(bostomFaceInfo, depthFaceInfo);
                    var bottomNormal = bostomFaceInfo.N;
                    // For a cut reaching the Right side the bottom normal is reversed, so the
                    // angle below is measured from a consistently oriented direction on both sides
                    // of the beam.
                    if (cutPositions.Contains(CutPosition.Right))
                    {
                        bottomNormal = bostomFaceInfo.N.Negate();
                    }
                    // Angle from the bottom normal to the cut-side normal, measured about the
                    // bounding-plane normal and then normalised by RecalculateAngle. It becomes
                    // mo.Angle, and later drives the length scaling.
                    var topAngle = bottomNormal.AngleOnPlaneTo(cutSide1Plane.Normal, bPlane.Normal).RecalculateAngle();
                    var bottAngle = MyUnit.ConvertFromApiWithRounding(AngleUtils.GetRealAngle(bPlane.Normal, bostomFaceInfo.N), DisplayUnitType.DUT_DECIMAL_DEGREES, UnitType.UT_Angle, doc);
                    var centerPlaneInter = VectorUtils.AreParallel(depthFaceInfo.N, bPlane.Normal);
                    var positionOfCutInCut = CutPosition.None;
                    // Returns the plane used for distance measurement, and through the ref
                    // argument the position of that plane. That position is what picks the
                    // opposite plane on the next call.
                    var planeFordist = CutParsingHelperUtils.GetPlaneForLapCutForDistanceCalculation(BeamData, cutPosition, ref positionOfCutInCut);
                    var opCutSidePosition = CutPosition.None;
                    var opPlane = CutParsingHelperUtils.GetOpositePlane(BeamData, positionOfCutInCut, ref opCutSidePosition);
                    if (planeFordist != null && opPlane != null)
                    {
                        // Edges of the depth face lying on the measurement plane and on the
                        // opposite plane. At least one of the two sets must be non-empty for a cut
                        // curve to exist.
                        var edgesForDist = depthFaceInfo.EdgesAll.FindEdgesOnPlane(planeFordist);
                        var edgesForDist2 = depthFaceInfo.EdgesAll.FindEdgesOnPlane(opPlane);
                        if (!CollectionUtils.IsNullOrEmptyIList(edgesForDist) || !CollectionUtils.IsNullOrEmptyIList(edgesForDist2))
                        {
                            Curve longestCurveFordist = null;
                            var curveFromOppositePlane = false;
                            if (!CollectionUtils.IsNullOrEmptyIList(edgesForDist))
                            {
                                // Starts from the first edge and extends it by every later edge
                                // parallel to it within 0.01, using ConnectCurves. A null
                                // connection keeps the current curve. An exception stops the
                                // merging but keeps whatever has been joined so far.
                                longestCurveFordist = edgesForDist[0].AsCurve();
                                if (edgesForDist.Count > 1)
                                {
                                    try
                                    {
                                        for (int i = 1; i < edgesForDist.Count; i++)
                                        {
                                            if (longestCurveFordist.AreParallel(edgesForDist[i].AsCurve(), 0.01))
                                            {
                                                Curve connCurve = longestCurveFordist.ConnectCurves(edgesForDist[i].AsCurve());
                                                if (connCurve != null)
                                                    longestCurveFordist = connCurve;
                                            }
                                        }
                                    }
                                    catch { }
                                }
                            }
                            // Edges from the opposite plane take over when no curve exists yet, or
                            // when their first edge is strictly longer than the current curve.
                            // Nearly equal lengths keep the current curve. The following loop
                            // merges parallel edges onto whichever curve won.
                            if (!CollectionUtils.IsNullOrEmptyIList(edgesForDist2))
                            {
                                if (longestCurveFordist == null)
                                {
                                    longestCurveFordist = edgesForDist2[0].AsCurve();
                                    curveFromOppositePlane = true;
                                }
                                else
                                {
                                    // Both conditions are needed: a plain < would let a difference
                                    // inside the IsDoublesEqual tolerance switch planes.
                                    if (longestCurveFordist.ApproximateLength < edgesForDist2[0].ApproximateLength && !longestCurveFordist.ApproximateLength.IsDoublesEqual(edgesForDist2[0].ApproximateLength))
                                    {
                                        longestCurveFordist = edgesForDist2[0].AsCurve();
                                        curveFromOppositePlane = true;
                                    }
                                }
                                if (edgesForDist2.Count > 1)
                                {
                                    try
                                    {
                                        for (int i = 1; i < edgesForDist2.Count; i++)
                                        {
                                            if (longestCurveFordist.AreParallel(edgesForDist2[i].AsCurve(), 0.01))
                                            {
                                                Curve connCurve = longestCurveFordist.ConnectCurves(edgesForDist2[i].AsCurve());
                                                if (connCurve != null)
                                                    longestCurveFordist = connCurve;
                                            }
                                        }
                                    }
                                    catch { }
                                }
                            }
                            if (!curveFromOppositePlane)
                            {
                                longestCurveFordist.GetMiddlePointOfCurve();
                            }
                            else
                            {
                                var angle = topAngle;
                                // Folds an obtuse angle into its supplement, for example 2π/3
                                // becomes π/3, so the tangent below is taken on an acute angle.
                                if (!angle.IsDoublesEqual(Math.PI / 2.0) && angle > Math.PI / 2.0)
                                {
                                    angle = Math.PI - topAngle;
                                }
                                var middlePoint = longestCurveFordist.GetMiddlePointOfCurve();
                                var projPoint = ProjectionUtils.PointProjectionOnPlane(planeFordist, middlePoint);
                                // Horizontal run equals height divided by the tangent of the
                                // angle. For example, a height of 1.0 at π/4 gives 1.0.
                                var dist = middlePoint.DistanceTo(projPoint) / Math.Tan(angle);
                                var drDirection = BeamData.LoctionLineDirection();
                                // For a Left cut the offset runs against the location line
                                // direction; otherwise it runs along it.
                                if (cutPositions.Contains(CutPosition.Left))
                                {
                                    drDirection = BeamData.LoctionLineDirection().Negate();
                                }
                                var offsetPoint = projPoint.Add(drDirection.Multiply(dist));
                            }
                            if (longestCurveFordist != null)
                            {
                                MachineOperation mo = new MachineOperation(cut);
                                mo.CutSidePosition = cutPosition;
                                // Evaluate(0.5, true) uses a normalised parameter, so this is the
                                // curve's midpoint. Depth is the perpendicular distance from that
                                // midpoint to the bounding plane.
                                var endPoint = ProjectionUtils.PointProjectionOnPlane(bPlane, longestCurveFordist.Evaluate(0.5, true));
                                mo.DepthFace = depthFaceInfo;
                                mo.Depth = longestCurveFordist.Evaluate(0.5, true).DistanceTo(endPoint);
                                // mo.Angle keeps the unfolded topAngle. The fold a few lines below
                                // writes only into the local variable, using mo.Angle as its
                                // source.
                                mo.Angle = topAngle;
                                // Unsigned angle in radians between the bounding-plane normal and
                                // the depth-face normal.
                                mo.RotationAngle = AngleUtils.GetRealAngle(bPlane.Normal, depthFaceInfo.N);
                                MyUnit.ConvertFromApiWithRounding(mo.RotationAngle, DisplayUnitType.DUT_DECIMAL_DEGREES, UnitType.UT_Angle, doc);
                                mo.Type = CutType.SeatCut;
                                // The raw curve length is stored first and scaled by the sine
                                // after the fold. Width comes from the edge shared by the bottom
                                // and depth faces.
                                mo.CutLenght = longestCurveFordist.ApproximateLength;
                                mo.CutWidth = connectionEdge.ApproximateLength;
                                if (!topAngle.IsDoublesEqual(Math.PI / 2.0) && topAngle > Math.PI / 2.0)
                                {
                                    topAngle = Math.PI - mo.Angle;
                                }
                                // For example, a topAngle of 2π/3 folds to π/3, and a raw length
                                // of 2.0 becomes 2.0 × sin(π/3) ≈ 1.732.
                                mo.CutLenght = mo.CutLenght * Math.Sin(topAngle);
                                var edPoint1 = CurveUtils.GetEndPoint(longestCurveFordist, 0);
                                var edPoint2 = CurveUtils.GetEndPoint(longestCurveFordist, 1);

                                if (edPoint1 != null && edPoint2 != null)
                                {
                                    // Both curve ends are projected at 90° onto the unbounded
                                    // location line. The end whose projection lies nearer the
                                    // beam's start point becomes the insertion point. Making the
                                    // line unbound lets ends beyond the line's extent still
                                    // project.
                                    var locLine = BeamData.LC_by_Solids as Line;
                                    var unboundLocationLine = LineUtils.MakeLineUnbound(locLine);
                                    var projPoint1 = ProjectionUtils.GetPointProjectedWith90Deg(unboundLocationLine, edPoint1);
                                    var projPoint2 = ProjectionUtils.GetPointProjectedWith90Deg(unboundLocationLine, edPoint2);
                                    // A strict < means equal distances choose the second end.
                                    if (projPoint1.DistanceTo(BeamData.Start_P_by_Solids()) < projPoint2.DistanceTo(BeamData.Start_P_by_Solids()))
                                    {
                                        mo.InsertionPoint = edPoint1;
                                        mo.DistanceFromStart = CutParsingHelperUtils.DistanceFromStart(edPoint1, BeamData.BP.StartPlaneForDistance);
                                    }
                                    else
                                    {
                                        mo.InsertionPoint = edPoint2;
                                        mo.DistanceFromStart = CutParsingHelperUtils.DistanceFromStart(edPoint2, BeamData.BP.StartPlaneForDistance);
                                    }
                                    return (mo);
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Builds a seat-cut operation from exactly three faces ordered along the beam, where the
        /// first and last faces have opposite normals and the middle face is the depth face. It
        /// handles only Top, Bottom, Front and Back positions. Every intersection must succeed or
        /// the result is null, and any exception also yields null.
        /// </summary>
        private MachineOperation CalculateSeatCutFor3Faces(IParsedBeam BeamData, CutInfo cut)
        {
            try
            {
                if (cut.CutFaces.Count == 3)
                {
                    var doc = BeamData.Beam.Document;
                    // Orders the faces by their centres relative to the solid start point, using
                    // the Right plane normal. The indices 0, 1 and 2 below depend on this
                    // ordering: index 1 is the middle face.
                    var orderedCutsByDirection = FaceInfo.OrderFacesByDirectionByFaceCenterCorrect(doc, cut.CutFaces, BeamData.Start_P_by_Solids(), BeamData.BP.Right.Normal);
                    // The outer faces must face each other exactly within IsAlmostEqualTo.
                    // Parallel faces pointing the same way are rejected.
                    if (orderedCutsByDirection[0].N.IsAlmostEqualTo(orderedCutsByDirection[2].N.Negate()))
                    {
                        var cutPositions = cut.HostSolidData.BF.FindCutPositions(cut.CutFaces);
                        var cutPosition = cut.Position;
                        CutInfo.CheckIfCutGoesThrough(cut, cutPositions, ref cutPosition);

                        Plane cutSide1 = null;
                        Plane cutSide2 = null;
                        CutParsingHelperUtils.GetCutSidePlanes(cutPosition, BeamData.BP, ref cutSide1, ref cutSide2);

                        var topPlane = BeamData.BP.GetBoundingPlaneByPosition(cutPosition);
                        if (topPlane != null)
                        {
                            if (cutPosition == CutPosition.Bottom || cutPosition == CutPosition.Top || cutPosition == CutPosition.Back || cutPosition == CutPosition.Front)
                            {
                                // A section plane at 90° to the top bounding plane, chosen with
                                // regard to the Right plane. Lines from intersecting the faces
                                // with it give the cut profile in cross-section.
                                var planeForDepthByCenterFacePlaneInstersetion = BeamData.BP.FindPlaneWith90DegAngleToPlaneInRegardsOfRightPlane(topPlane);
                                if (planeForDepthByCenterFacePlaneInstersetion != null)
                                {
                                    // The bounding plane whose normal is opposite to the section
                                    // plane's normal, i.e. the beam face parallel to it on the
                                    // other side.
                                    var loctLinesPlane = BeamData.BP.AllPlanes.Find(x => x.Normal.Negate().IsAlmostEqualTo(planeForDepthByCenterFacePlaneInstersetion.Normal));
                                    if (loctLinesPlane != null)
                                    {
                                        // The middle face, the first face and the last face, each
                                        // cut by the section plane, give three lines. Their
                                        // intersections below yield two points: pointCenter where
                                        // the first face meets the middle face, and pointTop where
                                        // the last face meets it.
                                        var verticalLineCenter = IntersectionUtils.PlanePlaneIntersection(orderedCutsByDirection[1].PlaneByCenter, planeForDepthByCenterFacePlaneInstersetion);
                                        if (verticalLineCenter != null)
                                        {
                                            var verticalLineBottom = IntersectionUtils.PlanePlaneIntersection(orderedCutsByDirection[0].PlaneByCenter, planeForDepthByCenterFacePlaneInstersetion);
                                            var verticalLineTop = IntersectionUtils.PlanePlaneIntersection(orderedCutsByDirection[2].PlaneByCenter, planeForDepthByCenterFacePlaneInstersetion);
                                            if (verticalLineBottom != null && verticalLineTop != null)
                                            {
                                                var pointCenter = IntersectionUtils.GetCurvesIntersectionPoint(verticalLineBottom, verticalLineCenter);
                                                var pointTop = IntersectionUtils.GetCurvesIntersectionPoint(verticalLineTop, verticalLineCenter);
                                                if (pointCenter != null && pointTop != null)
                                                {
                                                    // Lines where the first face's centre plane meets
                                                    // the opposite bounding plane and the top plane.
                                                    // Their intersections give two points, and the
                                                    // direction between those points is compared with
                                                    // the top plane below.
                                                    var topEdgBot = IntersectionUtils.PlanePlaneIntersection(orderedCutsByDirection[0].PlaneByCenter, loctLinesPlane);
                                                    var topEdgTop = IntersectionUtils.PlanePlaneIntersection(orderedCutsByDirection[0].PlaneByCenter, topPlane);
                                                    if (topEdgBot != null && topEdgTop != null)
                                                    {
                                                        var pointBot = IntersectionUtils.GetCurvesIntersectionPoint(verticalLineBottom, topEdgTop);
                                                        var pointTopClosest = IntersectionUtils.GetCurvesIntersectionPoint(topEdgBot, topEdgTop);
                                                        if (pointBot != null && pointTopClosest != null)
                                                        {
                                                            // The cross product of the section normal and the
                                                            // top normal lies in the top plane, perpendicular to
                                                            // the section plane.
                                                            var planeForCutWidthToOut = VectorUtils.GetCrossProduct(planeForDepthByCenterFacePlaneInstersetion.Normal, topPlane.Normal).Normalize();
                                                            var cutSideDirection = VectorUtils.GetVector(pointBot, pointTopClosest);
                                                            // Signed angle from that in-plane direction to the
                                                            // cut-side direction, measured about the reversed
                                                            // top normal. It is stored unconverted, in radians,
                                                            // as mo.Angle.
                                                            var angleBetweenCutSides = planeForCutWidthToOut.AngleOnPlaneTo(cutSideDirection, topPlane.Normal.Negate());
                                                            var angle = MyUnit.ConvertFromApiWithRounding(angleBetweenCutSides, DisplayUnitType.DUT_DECIMAL_DEGREES, UnitType.UT_Angle, doc);
                                                            // Writes the type and resolved position onto the
                                                            // caller's CutInfo before it is wrapped, so the
                                                            // input object is changed even though only the
                                                            // operation is returned.
                                                            cut.Type = Enums.CutType.SeatCut;
                                                            cut.Position = cutPosition;
                                                            MachineOperation mo = new MachineOperation(cut);
                                                            mo.DepthFace = orderedCutsByDirection[1];
                                                            double depth = 0;
                                                            // Width is taken from the edge between the middle
                                                            // and last faces, or failing that the middle and
                                                            // first faces. If neither edge exists, CutWidth is
                                                            // left at its default.
                                                            var connEdge = FaceInfo.GetConnectionEdge(orderedCutsByDirection[1], orderedCutsByDirection[2]);
                                                            if (connEdge == null)
                                                            {
                                                                connEdge = FaceInfo.GetConnectionEdge(orderedCutsByDirection[1], orderedCutsByDirection[0]);
                                                            }
                                                            if (connEdge != null)
                                                                mo.CutWidth = connEdge.ApproximateLength;
                                                            mo.Angle = angleBetweenCutSides;
                                                            // Bevel and rotation are computed only when the
                                                            // middle face is tilted relative to the top plane. A
                                                            // middle face parallel to the top leaves both at
                                                            // their defaults.
                                                            if (!topPlane.Normal.IsAlmostEqualTo(orderedCutsByDirection[1].N))
                                                            {
                                                                var vectOnPlaneAndCutPlaneProject = VectorUtils.GetVectorOnPlane(orderedCutsByDirection[1].N, BeamData.BP.Left).Normalize();
                                                                // The middle normal is projected onto the Left plane
                                                                // and measured from the top normal about the Left
                                                                // normal. Angles below π/2 are kept as they are.
                                                                // Angles from 3π/2 to 2π are shifted by −2π; for
                                                                // example, 11π/6 becomes −π/6. Angles from π/2 up to
                                                                // 3π/2 leave Bevel unset.
                                                                var angleOfCut = topPlane.Normal.AngleOnPlaneTo(vectOnPlaneAndCutPlaneProject, BeamData.BP.Left.Normal);
                                                                if (angleOfCut < Math.PI / 2)
                                                                {
                                                                    mo.Bevel = angleOfCut;
                                                                }
                                                                else if (angleOfCut.IsMoreOrEqual(3 * Math.PI / 2) && angleOfCut.IsLessOrEqual(2 * Math.PI))
                                                                {
                                                                    angleOfCut = angleOfCut - 2 * Math.PI;
                                                                    mo.Bevel = angleOfCut;
                                                                }
                                                                MyUnit.ConvertFromApiWithRounding(angleOfCut, DisplayUnitType.DUT_DECIMAL_DEGREES, UnitType.UT_Angle, doc);

                                                                // The first face's normal is projected into the
                                                                // section plane and then into the top plane. The
                                                                // signed angle between the two projections is mapped
                                                                // into the same (−π/2, π/2) window as Bevel, with
                                                                // the same unset gap.
                                                                var topLine = VectorUtils.GetVectorOnPlane(orderedCutsByDirection[0].N, planeForDepthByCenterFacePlaneInstersetion).Normalize();
                                                                var botLine = VectorUtils.GetVectorOnPlane(topLine, topPlane).Normalize();
                                                                var rotAngle = topLine.AngleOnPlaneTo(botLine, planeForDepthByCenterFacePlaneInstersetion.Normal);
                                                                if (rotAngle < Math.PI / 2)
                                                                {
                                                                    mo.RotationAngle = rotAngle;
                                                                }
                                                                else if (rotAngle.IsMoreOrEqual(3 * Math.PI / 2) && rotAngle.IsLessOrEqual(2 * Math.PI))
                                                                {
                                                                    rotAngle = rotAngle - 2 * Math.PI;
                                                                    mo.RotationAngle = rotAngle;
                                                                }
                                                                MyUnit.ConvertFromApiWithRounding(rotAngle, DisplayUnitType.DUT_DECIMAL_DEGREES, UnitType.UT_Angle, doc);
                                                            }

                                                            // Cut length is the distance between the two points
                                                            // where the middle face meets the outer faces. Depth
                                                            // is the distance from their midpoint to the top
                                                            // plane. For example, points at heights 0.2 and 0.6
                                                            // below the top give a depth of 0.4.
                                                            mo.CutLenght = pointCenter.DistanceTo(pointTop);
                                                            var middlePoint = PointUtils.GetMiddlePoint(pointCenter, pointTop);
                                                            depth = middlePoint.DistanceTo(ProjectionUtils.PointProjectionOnPlane(topPlane, middlePoint));
                                                            mo.Depth = depth;

                                                            var locLine = BeamData.LC_by_Solids as Line;
                                                            var unboundLocationLine = LineUtils.MakeLineUnbound(locLine);
                                                            var projPoint1 = ProjectionUtils.GetPointProjectedWith90Deg(unboundLocationLine, pointCenter);
                                                            var projPoint2 = ProjectionUtils.GetPointProjectedWith90Deg(unboundLocationLine, pointTop);
                                                            // As in the two-face builder, the corner whose 90°
                                                            // projection onto the unbounded location line lies
                                                            // nearer the start point becomes the insertion
                                                            // point. Ties choose pointTop.
                                                            if (projPoint1.DistanceTo(BeamData.Start_P_by_Solids()) < projPoint2.DistanceTo(BeamData.Start_P_by_Solids()))
                                                            {
                                                                mo.InsertionPoint = pointCenter;
                                                                mo.DistanceFromStart = CutParsingHelperUtils.DistanceFromStart(pointCenter, BeamData.BP.StartPlaneForDistance);
                                                            }
                                                            else
                                                            {
                                                                mo.InsertionPoint = pointTop;
                                                                mo.DistanceFromStart = CutParsingHelperUtils.DistanceFromStart(pointTop, BeamData.BP.StartPlaneForDistance);
                                                            }
                                                            return (mo);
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
                }
            }
            catch { }
            // Reached when the face count is not three, the outer faces are not opposite, the
            // position is Left or Right, any intersection is null, or an exception was swallowed.
            return null;
        }
    }
}
