/*
 * Describes a box-like region as six planes (Left, Right, Top, Bottom, Front, Back) and answers
 * geometric questions against them. Create builds the planes from points or curve end points along
 * the three axes of a frame; ApplyTransform and TransformPlanes move them afterwards. The other
 * methods intersect the planes with each other, with lines and with points, to classify faces and
 * curves, pick planes by normal, angle or distance, and derive edge and centre lines. Those edge
 * lines are computed lazily from the current planes and then cached, so the planes should be
 * created and transformed before any edge line is first read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using MeldaBex.GeometryAnalyzer.Models;
using MeldaBex.Geometry;
using MeldaBex.GeometryAnalyzer.Enums;
using MeldaBex.Utilities;

namespace MeldaBex.GeometryAnalyzer.ValueObjects
{
    /// <summary>
    /// Mutable holder of the six bounding planes; any of them may be null, and most queries skip
    /// null planes, while some (DrawPlanes, TransformPlanes, the rotation helper) need them set.
    /// </summary>
    public class BoundingPlanes
    {
        /// <summary>
        /// Set only by the static SetStartPlaneAsLeft and SetStartPlaneAsRight helpers, which copy
        /// whichever plane Left or Right holds at that moment.
        /// </summary>
        public Plane StartPlaneForDistance { get; set; }

        public Plane Left { get; set; }
        public Plane Right { get; set; }
        public Plane Top { get; set; }
        public Plane Bottom { get; set; }
        public Plane Front { get; set; }
        public Plane Back { get; set; }

        /// <summary>
        /// Aliases that give the Top/Bottom pair and the Front/Back pair a second set of names;
        /// they hold no state of their own and follow any reassignment of the underlying planes.
        /// </summary>
        public Plane FenceSide { get { return Top; } }
        public Plane FenceSideOp { get { return Bottom; } }

        /// <summary>
        /// CalculateBoundingSideLines uses the same pairing: its table lines come from Back, and
        /// its board-top lines come from Front.
        /// </summary>
        public Plane TopSide { get { return Front; } }
        public Plane TableSide { get { return Back; } }

        /// <summary>
        /// Corner points that can be assigned by callers; GetCornerPointsOfPlanesIntersectingPlane
        /// does not fill them and returns its corners in a list instead.
        /// </summary>
        public XYZ BLP { get; set; }
        public XYZ BRP { get; set; }
        public XYZ TLP { get; set; }
        public XYZ TRP { get; set; }

        /// <summary>
        /// Holds the transform last passed to ApplyTransform; TransformPlanes does not change it.
        /// </summary>
        public Transform AppliedTransform { get; set; }

        /// <summary>
        /// Built anew on every read, in the fixed order Left, Right, Top, Bottom, Front, Back, with
        /// null planes left out. With no planes set the list is empty, which makes IsPointInside
        /// true for any point and lets FindNearestPlaneToPoint return null.
        /// </summary>
        public List<Plane> AllPlanes
        {
            get
            {
                List<Plane> result = new List<Plane>();

                if (Left != null) result.Add(Left);
                if (Right != null) result.Add(Right);
                if (Top != null) result.Add(Top);
                if (Bottom != null) result.Add(Bottom);
                if (Front != null) result.Add(Front);
                if (Back != null) result.Add(Back);

                return result;
            }
        }

        /// <summary>
        /// Same as AllPlanes without Left and Right, in the order Top, Bottom, Front, Back.
        /// </summary>
        public List<Plane> SidePlanes
        {
            get
            {
                List<Plane> result = new List<Plane>();

                if (Top != null) result.Add(Top);
                if (Bottom != null) result.Add(Bottom);
                if (Front != null) result.Add(Front);
                if (Back != null) result.Add(Back);

                return result;
            }
        }

        /// <summary>
        /// Cache for the lines computed by CalculateBoundingSideLines; a null field means "not
        /// computed yet", so a calculation that fails or sets nothing is retried on every later
        /// read.
        /// </summary>
        Line _tableFenceL;
        Line _tableFenceOpositeL;
        Line _boardTopFenceL;
        Line _boardTopOpositeFenceL;
        Line _centerL;

        /// <summary>
        /// The Back∩Top edge, trimmed between the Left and Right planes; reading it triggers the
        /// full calculation of all five lines when it is still null.
        /// </summary>
        public Line TableFenceL
        {
            get
            {
                if (_tableFenceL == null)
                    CalculateBoundingSideLines();

                return _tableFenceL;
            }
            private set { _tableFenceL = value; }
        }

        /// <summary>
        /// The Back∩Bottom edge, trimmed between Left and Right.
        /// </summary>
        public Line TableFenceOpositeL
        {
            get
            {
                if (_tableFenceOpositeL == null)
                    CalculateBoundingSideLines();

                return _tableFenceOpositeL;
            }
            private set { _tableFenceOpositeL = value; }
        }

        /// <summary>
        /// The Front∩Top edge, trimmed between Left and Right.
        /// </summary>
        public Line BoardTopFenceL
        {
            get
            {
                if (_boardTopFenceL == null)
                    CalculateBoundingSideLines();

                return _boardTopFenceL;
            }
            private set { _boardTopFenceL = value; }
        }

        /// <summary>
        /// The Front∩Bottom edge, trimmed between Left and Right.
        /// </summary>
        public Line BoardTopOpositeFenceL
        {
            get
            {
                if (_boardTopOpositeFenceL == null)
                    CalculateBoundingSideLines();

                return _boardTopOpositeFenceL;
            }
            private set { _boardTopOpositeFenceL = value; }
        }

        /// <summary>
        /// A line from the centre of the four Left-side end points to the centre of the four
        /// Right-side end points.
        /// </summary>
        public Line CenterL
        {
            get
            {
                if (_centerL == null)
                    CalculateBoundingSideLines();

                return _centerL;
            }
            private set { _centerL = value; }
        }

        /// <summary>
        /// Each getter in the condition already runs the calculation when its field is null, so the
        /// explicit call only repeats it when all four are still null afterwards. The returned list
        /// always has four entries in the order TableFenceL, TableFenceOpositeL, BoardTopFenceL,
        /// BoardTopOpositeFenceL, and any of them can be null.
        /// </summary>
        public List<Line> BeamUncutedLines
        {
            get
            {
                if (TableFenceL == null && TableFenceOpositeL == null && BoardTopFenceL == null && BoardTopOpositeFenceL == null)
                    CalculateBoundingSideLines();


                return new List<Line>() { TableFenceL, TableFenceOpositeL, BoardTopFenceL, BoardTopOpositeFenceL };
            }
        }

        /// <summary>
        /// True only when all six planes are set; a partly filled instance counts as empty.
        /// </summary>
        public bool NotEmpty
        {
            get
            {
                return
                    Left != null &&
                    Right != null &&
                    Top != null &&
                    Bottom != null &&
                    Front != null &&
                    Back != null;
            }
        }

        /// <summary>
        /// Leaves every plane null; the planes must be assigned before any of the edge-line getters
        /// can produce a line.
        /// </summary>
        public BoundingPlanes()
        {
        }

        /// <summary>
        /// Takes the planes in the order left, right, top, bottom, front, back, which matches how
        /// both Create overloads call it.
        /// </summary>
        public BoundingPlanes(Plane left, Plane right, Plane top, Plane bottom, Plane front, Plane back)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
            Front = front;
            Back = back;
        }

        /// <summary>
        /// Computes the four edges that run from Left to Right. It first intersects Back and Front
        /// with Top and Bottom, then cuts each of those lines with the Left and Right planes to get
        /// its start and end points. Nothing is assigned unless all four plane intersections exist.
        /// Any exception is swallowed, so lines assigned before the failure stay set and the rest
        /// stay null.
        /// </summary>
        public void CalculateBoundingSideLines()
        {
            try
            {
                // Back and Front each meet Top and Bottom, giving the four long edges of the box;
                // Left and Right are needed only later, to bound them.
                Line tableSide = IntersectionUtils.PlanePlaneIntersection(Back, Top);
                Line tableOpositeSide = IntersectionUtils.PlanePlaneIntersection(Back, Bottom);

                Line topSide = IntersectionUtils.PlanePlaneIntersection(Front, Top);
                Line topOpositeSide = IntersectionUtils.PlanePlaneIntersection(Front, Bottom);

                // Parallel planes give no intersection line, and in that case none of the five
                // lines is computed.
                if (tableSide != null && tableOpositeSide != null && topSide != null && topOpositeSide != null)
                {
                    XYZ tableSideSP = IntersectionUtils.CurvePlaneIntersection(tableSide, Left, true);
                    XYZ tableSideEP = IntersectionUtils.CurvePlaneIntersection(tableSide, Right, true);

                    // Each start point lies on Left and each end point on Right, so all four lines
                    // are built from the Left side to the Right side.
                    TableFenceL = LineUtils.NewLineBound(tableSideSP, tableSideEP);

                    XYZ tableOpositeSP = IntersectionUtils.CurvePlaneIntersection(tableOpositeSide, Left, true);
                    XYZ tableOpositeEP = IntersectionUtils.CurvePlaneIntersection(tableOpositeSide, Right, true);

                    TableFenceOpositeL = LineUtils.NewLineBound(tableOpositeSP, tableOpositeEP);

                    XYZ topSP = IntersectionUtils.CurvePlaneIntersection(topSide, Left, true);
                    XYZ topEP = IntersectionUtils.CurvePlaneIntersection(topSide, Right, true);

                    BoardTopFenceL = LineUtils.NewLineBound(topSP, topEP);

                    XYZ topOpSP = IntersectionUtils.CurvePlaneIntersection(topOpositeSide, Left, true);
                    XYZ topOpEP = IntersectionUtils.CurvePlaneIntersection(topOpositeSide, Right, true);

                    BoardTopOpositeFenceL = LineUtils.NewLineBound(topOpSP, topOpEP);

                    //For calculation of center line

                    XYZ mTSP = PointUtils.GetMeanPoint(new List<XYZ>() { tableSideSP, tableOpositeSP, topSP, topOpSP });
                    XYZ mTEP = PointUtils.GetMeanPoint(new List<XYZ>() { tableSideEP, tableOpositeEP, topEP, topOpEP });

                    // The centre line joins the average of the four Left-side corners and the
                    // average of the four Right-side corners; for example, start corners (0,0,0),
                    // (0,0,2), (0,4,0) and (0,4,2) average to (0,2,1), the middle of that
                    // rectangle.
                    CenterL = LineUtils.NewLineBound(mTSP, mTEP);
                }
            }
            catch
            { }
        }

        //created for debug purpose
        public void DrawPlanes(Document doc)
        {
            // Draws each normal from its plane's origin, in the order Left, Right, Back, Front,
            // Bottom, Top; all six planes must be non-null.
            DrawUtils.DrawVector(doc, Left.Origin, Left.Normal);
            DrawUtils.DrawVector(doc, Right.Origin, Right.Normal);
            DrawUtils.DrawVector(doc, Back.Origin, Back.Normal);
            DrawUtils.DrawVector(doc, Front.Origin, Front.Normal);
            DrawUtils.DrawVector(doc, Bottom.Origin, Bottom.Normal);
            DrawUtils.DrawVector(doc, Top.Origin, Top.Normal);
        }

        /// <summary>
        /// True as soon as PlaneUtils.LineLiesOnThePlane holds for any of the six planes, tested in
        /// the order Left, Right, Back, Front, Bottom, Top; evaluation stops at the first match.
        /// </summary>
        public bool LiesOnAnyPlane(Curve c)
        {
            return PlaneUtils.LineLiesOnThePlane(Left, c) || PlaneUtils.LineLiesOnThePlane(Right, c) || PlaneUtils.LineLiesOnThePlane(Back, c) || PlaneUtils.LineLiesOnThePlane(Front, c) || PlaneUtils.LineLiesOnThePlane(Bottom, c) || PlaneUtils.LineLiesOnThePlane(Top, c);
        }

        /// <summary>
        /// Differs from LiesOnAnyPlane only in the test applied to each plane,
        /// PlaneUtils.IsCurveOnPlaneByAtleasOneEndPoint, and it checks the six planes in the same
        /// order.
        /// </summary>
        public bool LiesCompletely(Curve c)
        {
            return PlaneUtils.IsCurveOnPlaneByAtleasOneEndPoint(Left, c) || PlaneUtils.IsCurveOnPlaneByAtleasOneEndPoint(Right, c) || PlaneUtils.IsCurveOnPlaneByAtleasOneEndPoint(Back, c) || PlaneUtils.IsCurveOnPlaneByAtleasOneEndPoint(Front, c) || PlaneUtils.IsCurveOnPlaneByAtleasOneEndPoint(Bottom, c) || PlaneUtils.IsCurveOnPlaneByAtleasOneEndPoint(Top, c);
        }

        /// <summary>
        /// Intersects the four edges formed by Left/Right with Bottom/Top with mainPlane and
        /// returns the four points in the order bottom-left, top-left, top-right, bottom-right,
        /// which goes around the rectangle. It returns null when any edge or any of the four points
        /// is missing, for example when mainPlane is parallel to those edges.
        /// </summary>
        public List<XYZ> GetCornerPointsOfPlanesIntersectingPlane(Plane mainPlane)
        {
            Line intersectionBottomLeft = IntersectionUtils.PlanePlaneIntersection(Left, Bottom);
            Line intersectionBottomRight = IntersectionUtils.PlanePlaneIntersection(Right, Bottom);
            Line intersectionTopLeft = IntersectionUtils.PlanePlaneIntersection(Left, Top);
            Line intersectionTopRight = IntersectionUtils.PlanePlaneIntersection(Right, Top);

            if (intersectionBottomLeft != null && intersectionBottomRight != null && intersectionTopLeft != null && intersectionTopRight != null)
            {
                XYZ blp = IntersectionUtils.CurvePlaneIntersection(intersectionBottomLeft, mainPlane, true);
                XYZ brp = IntersectionUtils.CurvePlaneIntersection(intersectionBottomRight, mainPlane, true);
                XYZ tlp = IntersectionUtils.CurvePlaneIntersection(intersectionTopLeft, mainPlane, true);
                XYZ trp = IntersectionUtils.CurvePlaneIntersection(intersectionTopRight, mainPlane, true);

                if (blp != null && brp != null && tlp != null && trp != null)
                {
                    return new List<XYZ>() { blp, tlp, trp, brp };
                }
            }

            return null;
        }

        /// <summary>
        /// Method was created for found plane with direction CutPosition
        /// </summary>
        /// <param name="normal"></param>
        /// <param name="position"></param>
        /// <returns></returns>
        public Plane FindPlaneByNormal(XYZ normal, ref CutPosition position)
        {
            // position is overwritten by every match in the order Left to Back, so it keeps the
            // last matching plane, while the call below returns the first match. The two agree
            // whenever at most one normal matches; with no match, position keeps the value passed
            // in and null is returned.
            if (Left != null && Left.Normal.IsAlmostEqualTo(normal))
                position = CutPosition.Left;
            if (Right != null && Right.Normal.IsAlmostEqualTo(normal))
                position = CutPosition.Right;
            if (Top != null && Top.Normal.IsAlmostEqualTo(normal))
                position = CutPosition.Top;
            if (Bottom != null && Bottom.Normal.IsAlmostEqualTo(normal))
                position = CutPosition.Bottom;
            if (Front != null && Front.Normal.IsAlmostEqualTo(normal))
                position = CutPosition.Front;
            if (Back != null && Back.Normal.IsAlmostEqualTo(normal))
                position = CutPosition.Back;

            return FindPlaneByNormal(normal);
        }

        /// <summary>
        /// Returns the first plane, in the order Left, Right, Top, Bottom, Front, Back, whose
        /// normal IsAlmostEqualTo the given vector. The comparison takes direction into account, so
        /// a negated normal finds the opposite plane; FindLeftRightSidePlanesForCutPossition relies
        /// on this.
        /// </summary>
        public Plane FindPlaneByNormal(XYZ normal)
        {
            if (Left != null && Left.Normal.IsAlmostEqualTo(normal))
                return Left;
            if (Right != null && Right.Normal.IsAlmostEqualTo(normal))
                return Right;
            if (Top != null && Top.Normal.IsAlmostEqualTo(normal))
                return Top;
            if (Bottom != null && Bottom.Normal.IsAlmostEqualTo(normal))
                return Bottom;
            if (Front != null && Front.Normal.IsAlmostEqualTo(normal))
                return Front;
            if (Back != null && Back.Normal.IsAlmostEqualTo(normal))
                return Back;

            return null;
        }

        /// <summary>
        /// Returns the pair of planes that lies across a cut position: Front and Back for Top or
        /// Bottom, and Top and Bottom for Front or Back. For Left, Right or None, p1 and p2 are
        /// left as the caller passed them.
        /// </summary>
        public void GetCrossMessPlanes(CutPosition position, ref Plane p1, ref Plane p2)
        {
            if (position == CutPosition.Top || position == CutPosition.Bottom)
            {
                p1 = Front;
                p2 = Back;
                return;
            }

            if (position == CutPosition.Front || position == CutPosition.Back)
            {
                p1 = Top;
                p2 = Bottom;
            }
        }

        /// <summary>
        /// Looks for a face on Bottom, Top, Back and then Front, in that order, and returns the
        /// first plane with a hit; Left and Right are never checked. The out values start as null
        /// and CutPosition.None and stay so on a miss or an exception.
        /// </summary>
        public bool FaceIsOnSidePlane(List<FaceInfo> faces, out FaceInfo fI, out Plane p, out CutPosition position)
        {
            fI = null;
            p = null;
            position = CutPosition.None;

            try
            {
                if (Bottom != null)
                {
                    // This pre-check is looser than the searches inside it, because its second
                    // test leaves out the distance limit; passing it does not guarantee a hit, and
                    // when nothing is found the loop simply moves on to the next plane.
                    if (faces.Any(x => x.F.IsFaceOnPlane(Bottom)) || faces.Any(x => x.C.IsPointInFrontOfPlaneByNormal(Bottom, false)))
                    {
                        fI = faces.Find(x => x.F.IsFaceOnPlane(Bottom));

                        // Fallback used when no face lies on the plane: the first face whose point
                        // C passes IsPointInFrontOfPlaneByNormal for Bottom and lies within
                        // PlaneUtils.TRESHOLD of it.
                        if (fI == null)
                            fI = faces.Find(x => x.C.IsPointInFrontOfPlaneByNormal(Bottom, false) && ProjectionUtils.PointProjectionOnPlane(Bottom, x.C).DistanceTo(x.C) < PlaneUtils.TRESHOLD);

                        if (fI != null)
                        {
                            position = CutPosition.Bottom;
                            p = Bottom; return true;
                        }
                    }
                }

                if (Top != null)
                {
                    if (faces.Any(x => x.F.IsFaceOnPlane(Top)) || faces.Any(x => x.C.IsPointInFrontOfPlaneByNormal(Top, false)))
                    {
                        fI = faces.Find(x => x.F.IsFaceOnPlane(Top));

                        if (fI == null)
                            fI = faces.Find(x => x.C.IsPointInFrontOfPlaneByNormal(Top, false) && ProjectionUtils.PointProjectionOnPlane(Top, x.C).DistanceTo(x.C) < PlaneUtils.TRESHOLD);

                        if (fI != null)
                        {
                            position = CutPosition.Top;
                            p = Top; return true;
                        }
                    }
                }
                if (Back != null)
                {
                    if (faces.Any(x => x.F.IsFaceOnPlane(Back)) || faces.Any(x => x.C.IsPointInFrontOfPlaneByNormal(Back, false)))
                    {
                        fI = faces.Find(x => x.F.IsFaceOnPlane(Back));

                        if (fI == null)
                            fI = faces.Find(x => x.C.IsPointInFrontOfPlaneByNormal(Back, false) && ProjectionUtils.PointProjectionOnPlane(Back, x.C).DistanceTo(x.C) < PlaneUtils.TRESHOLD);

                        if (fI != null)
                        {
                            position = CutPosition.Back;
                            p = Back; return true;
                        }
                    }
                }

                if (Front != null)
                {
                    if (faces.Any(x => x.F.IsFaceOnPlane(Front)) || faces.Any(x => x.C.IsPointInFrontOfPlaneByNormal(Front, false)))
                    {
                        fI = faces.Find(x => x.F.IsFaceOnPlane(Front));

                        if (fI == null)
                            fI = faces.Find(x => x.C.IsPointInFrontOfPlaneByNormal(Front, false) && ProjectionUtils.PointProjectionOnPlane(Front, x.C).DistanceTo(x.C) < PlaneUtils.TRESHOLD);

                        if (fI != null)
                        {
                            position = CutPosition.Front;
                            p = Front; return true;
                        }
                    }
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Unlike the list overload, this checks all six planes, in the order Bottom, Top, Back,
        /// Front, Left, Right, and reports only whether one matched. A null face or any exception
        /// gives false.
        /// </summary>
        public bool FaceIsOnSidePlane(FaceInfo f)
        {
            try
            {
                if (Bottom != null)
                {
                    if (PlaneUtils.IsFaceOnPlane(f.F, Bottom)) return true;
                }

                if (Top != null)
                {
                    if (f.F.IsFaceOnPlane(Top)) return true;
                }

                if (Back != null)
                {
                    if (f.F.IsFaceOnPlane(Back)) return true;
                }

                if (Front != null)
                {
                    if (f.F.IsFaceOnPlane(Front)) return true;
                }

                if (Left != null)
                {
                    if (f.F.IsFaceOnPlane(Left)) return true;
                }

                if (Right != null)
                {
                    if (f.F.IsFaceOnPlane(Right)) return true;
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Reports every non-null plane the line meets, in the order Left, Right, Top, Bottom,
        /// Front, Back; the intersection points themselves are not returned. When the flag is set,
        /// a hit counts only if IsPointInside, with its default checkOnPlane, accepts that point.
        /// The point is also tested against the plane it lies on. An empty list means no plane
        /// qualified.
        /// </summary>
        public List<Tuple<CutPosition, Plane>> FindIntersectingPlanes(Line hitTest, bool includeOnlyIntersectionsInsideBoundig = false)
        {
            List<Tuple<CutPosition, Plane>> intersectingPlanes = new List<Tuple<CutPosition, Plane>>();

            if (Left != null)
            {
                XYZ ixl = IntersectionUtils.CurvePlaneIntersection(hitTest, Left, false);

                if (ixl != null)
                {
                    // The condition reduces to: accept when the flag is off, otherwise require the
                    // point to be inside.
                    if (!includeOnlyIntersectionsInsideBoundig || (includeOnlyIntersectionsInsideBoundig && IsPointInside(ixl)))
                    {
                        intersectingPlanes.Add(Tuple.Create(CutPosition.Left, Left));
                    }
                }
            }

            if (Right != null)
            {
                XYZ ixr = IntersectionUtils.CurvePlaneIntersection(hitTest, Right, false);

                if (ixr != null)
                {
                    if (!includeOnlyIntersectionsInsideBoundig || (includeOnlyIntersectionsInsideBoundig && IsPointInside(ixr)))
                    {
                        intersectingPlanes.Add(Tuple.Create(CutPosition.Right, Right));
                    }
                }
            }

            if (Top != null)
            {
                XYZ ixt = IntersectionUtils.CurvePlaneIntersection(hitTest, Top, false);

                if (ixt != null)
                {
                    if (!includeOnlyIntersectionsInsideBoundig || (includeOnlyIntersectionsInsideBoundig && IsPointInside(ixt)))
                    {
                        intersectingPlanes.Add(Tuple.Create(CutPosition.Top, Top));
                    }
                }
            }

            if (Bottom != null)
            {
                XYZ ixb = IntersectionUtils.CurvePlaneIntersection(hitTest, Bottom, false);

                if (ixb != null)
                {
                    if (!includeOnlyIntersectionsInsideBoundig || (includeOnlyIntersectionsInsideBoundig && IsPointInside(ixb)))
                    {
                        intersectingPlanes.Add(Tuple.Create(CutPosition.Bottom, Bottom));
                    }
                }
            }

            if (Front != null)
            {
                XYZ ixf = IntersectionUtils.CurvePlaneIntersection(hitTest, Front, false);

                if (ixf != null)
                {
                    if (!includeOnlyIntersectionsInsideBoundig || (includeOnlyIntersectionsInsideBoundig && IsPointInside(ixf)))
                    {
                        intersectingPlanes.Add(Tuple.Create(CutPosition.Front, Front));
                    }
                }
            }

            if (Back != null)
            {
                XYZ ixba = IntersectionUtils.CurvePlaneIntersection(hitTest, Back, false);

                if (ixba != null)
                {
                    if (!includeOnlyIntersectionsInsideBoundig || (includeOnlyIntersectionsInsideBoundig && IsPointInside(ixba)))
                    {
                        intersectingPlanes.Add(Tuple.Create(CutPosition.Back, Back));
                    }
                }
            }

            return intersectingPlanes;
        }

        /// <summary>
        /// Same test as LiesCompletely but limited to Back, Front, Bottom and Top, so a curve that
        /// touches only Left or Right gives false.
        /// </summary>
        public bool LineLiesOnSidePlane(Curve c)
        {
            return PlaneUtils.IsCurveOnPlaneByAtleasOneEndPoint(Back, c) || PlaneUtils.IsCurveOnPlaneByAtleasOneEndPoint(Front, c) || PlaneUtils.IsCurveOnPlaneByAtleasOneEndPoint(Bottom, c) || PlaneUtils.IsCurveOnPlaneByAtleasOneEndPoint(Top, c);
        }

        /// <summary>
        /// Tries the planes in the priority order Left, Top, Right, Bottom and returns the first
        /// curve, in list order, that lies on the first plane with any match. Front and Back are
        /// not considered, and null is returned when no curve lies on those four.
        /// </summary>
        public Curve FindOuterCurveByPriority(List<Curve> curves)
        {
            Curve c = curves.Find(x => PlaneUtils.LineLiesOnThePlane(Left, x));

            if (c == null)
            {
                c = curves.Find(x => PlaneUtils.LineLiesOnThePlane(Top, x));

                if (c == null)
                {
                    c = curves.Find(x => PlaneUtils.LineLiesOnThePlane(Right, x));

                    if (c == null)
                        c = curves.Find(x => PlaneUtils.LineLiesOnThePlane(Bottom, x));
                }
            }

            return c;
        }

        /// <summary>
        /// Intersects the curve with Back, falling back to Front, and checks that the point is not
        /// in front of Top or Bottom and is within distanceTolerance of both. The Top/Bottom branch
        /// runs only when neither Back nor Front is hit. Example: with Top and Bottom 10 apart, a
        /// hit midway is 5 from each and passes only for a tolerance of at least 5.
        /// </summary>
        public bool LineIntersectsSidePlaneInBoundsOfPerpendicularPlanes(Document doc, Curve c, double distanceTolerance = 0.0)
        {
            bool ixInsideBounds = false;
            XYZ ix = null;

            XYZ ixb = IntersectionUtils.CurvePlaneIntersection(c, Back, false);
            XYZ ixt = IntersectionUtils.CurvePlaneIntersection(c, Front, false);

            if (ixb != null || ixt != null)
            {
                // When both Back and Front are hit, only the Back point is tested; a failing Back
                // point gives false without trying the Front point.
                ix = ixb != null ? ixb : ixt;

                ixInsideBounds = !PlaneUtils.IsPointInFrontOfPlaneByNormal(ix, Top, false) && !PlaneUtils.IsPointInFrontOfPlaneByNormal(ix, Bottom, false);

                if (ixInsideBounds)
                {
                    ixInsideBounds = MeldaBex.Utilities.DoubleUtilities.IsLessOrEqual(ProjectionUtils.PointProjectionOnPlane(Top, ix).DistanceTo(ix), distanceTolerance) && MeldaBex.Utilities.DoubleUtilities.IsLessOrEqual(ProjectionUtils.PointProjectionOnPlane(Bottom, ix).DistanceTo(ix), distanceTolerance);
                }
            }
            else
            {
                XYZ ixbI = IntersectionUtils.CurvePlaneIntersection(c, Bottom, false);
                XYZ ixtI = IntersectionUtils.CurvePlaneIntersection(c, Top, false);

                if (ixtI != null || ixbI != null)
                {
                    // This branch is symmetric: a Top hit is preferred over a Bottom hit, and it
                    // is bounded by Back and Front.
                    ix = ixtI != null ? ixtI : ixbI;

                    ixInsideBounds = !PlaneUtils.IsPointInFrontOfPlaneByNormal(ix, Back, false) && !PlaneUtils.IsPointInFrontOfPlaneByNormal(ix, Front, false);

                    if (ixInsideBounds)
                    {
                        ixInsideBounds = MeldaBex.Utilities.DoubleUtilities.IsLessOrEqual(ProjectionUtils.PointProjectionOnPlane(Back, ix).DistanceTo(ix), distanceTolerance) && MeldaBex.Utilities.DoubleUtilities.IsLessOrEqual(ProjectionUtils.PointProjectionOnPlane(Front, ix).DistanceTo(ix), distanceTolerance);
                    }
                }
            }

            return ixInsideBounds;
        }

        /// <summary>
        /// corners[0] is the bottom-left corner on the Back plane, and the rotation axis runs
        /// through it along Front's normal. A null corner list, for example when an edge is
        /// missing, throws here because nothing is caught.
        /// </summary>
        public Transform CreateRotationTranformByLeftLowerCorner(double rotationAngle)
        {
            List<XYZ> corners = GetCornerPointsOfPlanesIntersectingPlane(Back);

            return Transform.CreateRotationAtPoint(Front.Normal, rotationAngle, corners[0]);
        }

        /// <summary>
        /// Rebuilds only Left, Right, Bottom and Top from their transformed normals and origins, so
        /// Front, Back, AppliedTransform and any cached edge lines keep their old values. All four
        /// of these planes must be non-null.
        /// </summary>
        public void TransformPlanes(Transform transform)
        {
            Left = PlaneUtils.NewPlane(transform.OfVector(Left.Normal), transform.OfPoint(Left.Origin));
            Right = PlaneUtils.NewPlane(transform.OfVector(Right.Normal), transform.OfPoint(Right.Origin));
            Bottom = PlaneUtils.NewPlane(transform.OfVector(Bottom.Normal), transform.OfPoint(Bottom.Origin));
            Top = PlaneUtils.NewPlane(transform.OfVector(Top.Normal), transform.OfPoint(Top.Origin));
        }

        /// <summary>
        /// Each call replaces every non-null plane with its transformed copy, so repeated calls
        /// stack on the planes while AppliedTransform keeps only the last transform. Cached edge
        /// lines are not recomputed.
        /// </summary>
        public void ApplyTransform(Transform linkedTransfom)
        {
            AppliedTransform = linkedTransfom;

            if (Left != null)
            {
                Left = Left.GetPlaneTransformed(linkedTransfom);
            }

            if (Right != null)
            {
                Right = Right.GetPlaneTransformed(linkedTransfom);
            }

            if (Top != null)
            {
                Top = Top.GetPlaneTransformed(linkedTransfom);
            }
            if (Bottom != null)
            {
                Bottom = Bottom.GetPlaneTransformed(linkedTransfom);
            }
            if (Front != null)
            {
                Front = Front.GetPlaneTransformed(linkedTransfom);
            }
            if (Back != null)
            {
                Back = Back.GetPlaneTransformed(linkedTransfom);
            }
        }

        public XYZ FindPointInsideBoundary(List<XYZ> points)
        {
            try
            {
                // With no planes set, AllPlanes is empty, All is true for every point, and the
                // first point in the list is returned.
                if (!points.IsNullOrEmptyIList())
                {
                    // Returns the first point that lies in front of no plane by its normal, so
                    // behind every outward plane; a point on a plane counts as in front. Null is
                    // returned for a null or empty list, for no such point, or on an exception.
                    return points.Find(p => AllPlanes.All(plane => !PlaneUtils.IsPointInFrontOfPlaneByNormal(p, plane, false)));
                }
            }
            catch
            { }

            return null;
        }

        /// <summary>
        /// Checks if point lies inside the boundary planes
        /// </summary>
        /// <param name="p">Point</param>
        /// <returns></returns>
        public bool IsPointInside(XYZ p, bool checkOnPlane = true)
        {
            // A point is inside when it passes IsPointInFrontOfPlaneByNormal for no set plane;
            // checkOnPlane is passed through to every test. Null planes are skipped, so with some
            // planes missing the region is open on those sides.
            return AllPlanes.All(plane => !p.IsPointInFrontOfPlaneByNormal(plane, checkOnPlane));
        }

        /// <summary>
        /// Returns the first of Top, Bottom, Front and Back whose normal is a quarter turn from the
        /// cut plane's normal, measured counterclockwise about Right's normal by XYZ.AngleOnPlaneTo
        /// (range 0 to 2π). Only π/2 is accepted, not 3π/2, so of an opposite pair at most one
        /// qualifies. It returns null when Right is null or nothing matches.
        /// </summary>
        public Plane FindPlaneWith90DegAngleToPlaneInRegardsOfRightPlane(Plane cutPositionPlane)
        {
            if (Right != null)
            {
                if (Top != null)
                {
                    if (cutPositionPlane.Normal.AngleOnPlaneTo(Top.Normal, Right.Normal).IsDoublesEqual(Math.PI / 2))
                        return Top;
                }
                if (Bottom != null)
                {
                    if (cutPositionPlane.Normal.AngleOnPlaneTo(Bottom.Normal, Right.Normal).IsDoublesEqual(Math.PI / 2))
                        return Bottom;
                }

                if (Front != null)
                {
                    if (cutPositionPlane.Normal.AngleOnPlaneTo(Front.Normal, Right.Normal).IsDoublesEqual(Math.PI / 2))
                        return Front;
                }
                if (Back != null)
                {
                    if (cutPositionPlane.Normal.AngleOnPlaneTo(Back.Normal, Right.Normal).IsDoublesEqual(Math.PI / 2))
                        return Back;
                }
            }
            return null;
        }

        #region Plane Find Methods

        /// <summary>
        /// Maps a cut position to its plane; None or any other value gives null, as does a position
        /// whose plane is unset.
        /// </summary>
        public Plane GetBoundingPlaneByPosition(CutPosition position)
        {
            if (position == CutPosition.Bottom)
            {
                return Bottom;
            }
            if (position == CutPosition.Top)
            {
                return Top;
            }
            if (position == CutPosition.Back)
            {
                return Back;
            }
            if (position == CutPosition.Front)
            {
                return Front;
            }
            if (position == CutPosition.Left)
            {
                return Left;
            }
            if (position == CutPosition.Right)
            {
                return Right;
            }
            return null;
        }

        /// <summary>
        /// Finds the set plane whose normal has the smallest GetSmallestAngle to the direction,
        /// starting from Left. IsLessOrEqual lets a later plane win a tie, in the order Left,
        /// Right, Top, Bottom, Front, Back. Back does not update angle because nothing is compared
        /// after it. The result is null only when no plane is set.
        /// </summary>
        public Plane FindPlaneBySmallestAngleToDir(XYZ basisX)
        {
            Plane p = null;
            double angle = double.MaxValue;

            if (Left != null)
            {
                angle = basisX.GetSmallestAngle(Left.Normal);

                p = Left;
            }

            if (Right != null)
            {
                if (basisX.GetSmallestAngle(Right.Normal).IsLessOrEqual(angle))
                {
                    angle = basisX.GetSmallestAngle(Right.Normal);

                    p = Right;
                }
            }

            if (Top != null)
            {
                if (basisX.GetSmallestAngle(Top.Normal).IsLessOrEqual(angle))
                {
                    angle = basisX.GetSmallestAngle(Top.Normal);

                    p = Top;
                }
            }

            if (Bottom != null)
            {
                if (basisX.GetSmallestAngle(Bottom.Normal).IsLessOrEqual(angle))
                {
                    angle = basisX.GetSmallestAngle(Bottom.Normal);

                    p = Bottom;
                }
            }

            if (Front != null)
            {
                if (basisX.GetSmallestAngle(Front.Normal).IsLessOrEqual(angle))
                {
                    angle = basisX.GetSmallestAngle(Front.Normal);

                    p = Front;
                }
            }

            if (Back != null)
            {
                if (basisX.GetSmallestAngle(Back.Normal).IsLessOrEqual(angle))
                {
                    p = Back;
                }
            }

            return p;
        }

        /// <summary>
        /// Needs Right, because its normal is the axis for all angle comparisons; with no Right it
        /// returns null and position stays None. An exact normal match found by FindPlaneByNormal
        /// is returned directly, with position set by that overload's last-match rule.
        /// </summary>
        public Plane FindPlaneBySmallestAngleToDirInRegardsOfRightPlane(XYZ v, out CutPosition position)
        {
            position = CutPosition.None;

            if (Right != null)
            {
                Plane p = FindPlaneByNormal(v, ref position);

                if (p == null)
                {
                    double angle = double.MaxValue;

                    // Counterclockwise angles from each side normal to v, about Right's normal,
                    // are compared, with a later plane winning ties.
                    if (Top != null)
                    {
                        if (Top.Normal.AngleOnPlaneTo(v, Right.Normal).IsLessOrEqual(angle))
                        {
                            angle = Top.Normal.AngleOnPlaneTo(v, Right.Normal);
                            p = Top;
                            position = CutPosition.Top;
                        }
                    }
                    if (Bottom != null)
                    {
                        if (Bottom.Normal.AngleOnPlaneTo(v, Right.Normal).IsLessOrEqual(angle))
                        {
                            angle = Bottom.Normal.AngleOnPlaneTo(v, Right.Normal);
                            p = Bottom;
                            position = CutPosition.Bottom;
                        }
                    }

                    if (Front != null)
                    {
                        if (Front.Normal.AngleOnPlaneTo(v, Right.Normal).IsLessOrEqual(angle))
                        {
                            angle = Front.Normal.AngleOnPlaneTo(v, Right.Normal);
                            p = Front;
                            position = CutPosition.Front;
                        }
                    }
                    if (Back != null)
                    {
                        if (Back.Normal.AngleOnPlaneTo(v, Right.Normal).IsLessOrEqual(angle))
                        {
                            p = Back;
                            position = CutPosition.Back;
                        }
                    }

                    if (Left != null)
                    {
                        angle = Left.Normal.AngleOnPlaneTo(v, Right.Normal);
                        p = Left;
                        position = CutPosition.Left;
                    }

                    if (Right != null)
                    {
                        if (Right.Normal.AngleOnPlaneTo(v, Right.Normal).IsLessOrEqual(angle))
                        {
                            angle = Right.Normal.AngleOnPlaneTo(v, Right.Normal);
                            p = Right;
                            position = CutPosition.Right;
                        }
                    }
                }
                return p;
            }
            return null;
        }
        #endregion

        #region Planar Fences & Segments

        /// <summary>
        /// Removes duplicate points, then for each axis of the frame picks a point with
        /// PointUtils.FindPoint and places a plane through it. The direction passed to FindPoint is
        /// always the opposite of the new plane's normal; for example, Bottom uses BottomToTop to
        /// find its point and gets the normal −BottomToTop. It returns null for a null or empty
        /// list or on any exception.
        /// </summary>
        public static BoundingPlanes Create(List<XYZ> points, FrameVectorBase fv)
        {
            try
            {
                if (!points.IsNullOrEmptyIList())
                {
                    //remove duplicates
                    points = PointUtils.GetDistinctPoints(points);

                    XYZ bottomPoint = PointUtils.FindPoint(points, fv.BottomToTop, null, null);
                    Plane bottom = PlaneUtils.NewPlane(fv.BottomToTop.Negate(), bottomPoint);

                    XYZ topPoint = PointUtils.FindPoint(points, fv.BottomToTop.Negate(), null, null);
                    Plane top = PlaneUtils.NewPlane(fv.BottomToTop, topPoint);

                    XYZ leftPoint = PointUtils.FindPoint(points, fv.LeftToRight, null, null);
                    Plane left = PlaneUtils.NewPlane(fv.LeftToRight.Negate(), leftPoint);

                    XYZ rightPoint = PointUtils.FindPoint(points, fv.LeftToRight.Negate(), null, null);
                    Plane right = PlaneUtils.NewPlane(fv.LeftToRight, rightPoint);

                    XYZ frontPoint = PointUtils.FindPoint(points, fv.Normal.Negate(), null, null);
                    // Front gets the frame normal and Back its negation, so TopSide follows
                    // fv.Normal and TableSide faces the other way.
                    Plane front = PlaneUtils.NewPlane(fv.Normal, frontPoint);

                    XYZ backPoint = PointUtils.FindPoint(points, fv.Normal, null, null);
                    Plane back = PlaneUtils.NewPlane(fv.Normal.Negate(), backPoint);

                    return new BoundingPlanes(left, right, top, bottom, front, back);
                }
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Resolves the position to its plane and delegates; for None, an unset plane or an
        /// exception, both ref planes keep the caller's values.
        /// </summary>
        public void FindLeftRightSidePlanesForCutPossition(CutPosition cutPosition, ref Plane leftPlane, ref Plane rightPlane)
        {
            try
            {
                Plane cutPosPlane = GetBoundingPlaneByPosition(cutPosition);
                if (cutPosPlane != null)
                {
                    FindLeftRightSidePlanesForCutPossition(cutPosPlane, ref leftPlane, ref rightPlane);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// rightPlane becomes the plane a quarter turn from the cut plane, which is null when none
        /// is found, and leftPlane becomes the plane facing exactly the opposite way. leftPlane is
        /// changed only when rightPlane was found, and it can become null if no plane has the
        /// negated normal.
        /// </summary>
        public void FindLeftRightSidePlanesForCutPossition(Plane cutPositionPlane, ref Plane leftPlane, ref Plane rightPlane)
        {
            try
            {
                rightPlane = FindPlaneWith90DegAngleToPlaneInRegardsOfRightPlane(cutPositionPlane);
                if (rightPlane != null)
                {
                    leftPlane = FindPlaneByNormal(rightPlane.Normal.Negate());
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Collects points from the curves with the given flags and builds the planes from the
        /// frame vectors in pv. The point collection and the pv access happen outside the other
        /// overload's try block, so a null pv throws instead of returning null.
        /// </summary>
        public static BoundingPlanes Create(List<Curve> curves, PositionVectors pv)
        {
            return Create(CurveUtils.GetPointsOfCurves(curves, true, true, false), pv.FrameVectorsBase);
        }

        #endregion

        /// <summary>
        /// Uses the same checks as the ref overload of FindPlaneByNormal, so the last match in the
        /// order Left to Back wins, and None is returned when no normal matches.
        /// </summary>
        public CutPosition FindPositionByNormal(XYZ normal)
        {
            CutPosition position = CutPosition.None;

            if (Left != null && Left.Normal.IsAlmostEqualTo(normal))
                position = CutPosition.Left;
            if (Right != null && Right.Normal.IsAlmostEqualTo(normal))
                position = CutPosition.Right;
            if (Top != null && Top.Normal.IsAlmostEqualTo(normal))
                position = CutPosition.Top;
            if (Bottom != null && Bottom.Normal.IsAlmostEqualTo(normal))
                position = CutPosition.Bottom;
            if (Front != null && Front.Normal.IsAlmostEqualTo(normal))
                position = CutPosition.Front;
            if (Back != null && Back.Normal.IsAlmostEqualTo(normal))
                position = CutPosition.Back;


            return position;
        }

        /// <summary>
        /// Measures the perpendicular distance from the point to each set plane through its
        /// projection. Ties go to the later plane in AllPlanes order; for example, a point 1 from
        /// both Left and Top returns Top. It returns null when no plane is set.
        /// </summary>
        public Plane FindNearestPlaneToPoint(XYZ p)
        {
            Plane plane = null;
            double dist = double.MaxValue;

            foreach (Plane item in AllPlanes)
            {
                double d = p.DistanceTo(ProjectionUtils.PointProjectionOnPlane(item, p));

                if (d.IsLessOrEqual(dist))
                {
                    dist = d;
                    plane = item;
                }
            }
            return plane;
        }

        /// <summary>
        /// Finds the Top, Bottom, Front or Back plane with the smallest angle to the direction
        /// </summary>
        /// <param name="basisX"></param>
        /// <returns></returns>
        public Plane FindSidePlaneBySmallestAngleToDir(XYZ basisX)
        {
            // Same tie rule as FindPlaneBySmallestAngleToDir, so a later plane among Top, Bottom,
            // Front, Back wins ties; the result is null when none of the four is set.
            Plane p = null;
            double angle = double.MaxValue;

            if (Top != null)
            {
                if (basisX.GetSmallestAngle(Top.Normal).IsLessOrEqual(angle))
                {
                    angle = basisX.GetSmallestAngle(Top.Normal);

                    p = Top;
                }
            }

            if (Bottom != null)
            {
                if (basisX.GetSmallestAngle(Bottom.Normal).IsLessOrEqual(angle))
                {
                    angle = basisX.GetSmallestAngle(Bottom.Normal);

                    p = Bottom;
                }
            }

            if (Front != null)
            {
                if (basisX.GetSmallestAngle(Front.Normal).IsLessOrEqual(angle))
                {
                    angle = basisX.GetSmallestAngle(Front.Normal);

                    p = Front;
                }
            }

            if (Back != null)
            {
                if (basisX.GetSmallestAngle(Back.Normal).IsLessOrEqual(angle))
                {
                    p = Back;
                }
            }

            return p;
        }

        public static void SetStartPlaneAsLeft(BoundingPlanes bp)
        {
            // Stores the plane Left holds now; if Left is reassigned later, for example by
            // ApplyTransform, this property still refers to the earlier plane.
            bp.StartPlaneForDistance = bp.Left;
        }

        public static void SetStartPlaneAsRight(BoundingPlanes bp)
        {
            // Like SetStartPlaneAsLeft, it keeps the Right plane held at the time of the call.
            bp.StartPlaneForDistance = bp.Right;
        }
    }
}
