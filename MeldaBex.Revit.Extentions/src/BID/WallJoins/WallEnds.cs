/*
 * Keeps the stored join records of one Revit wall, keyed by end type, and uses them to undo and
 * redo a shortened or lengthened end. Reverse and LengthenOrShorthenAlreadyDisjoined first call
 * ResoreToOriginalState, which restores this end and the joined walls' ends through a chain of
 * committed transactions. They then reapply the end in the other mode through WallJoinsManager
 * inside one more transaction. ChangeGapDistanceBothEnds measures the present gap with
 * RecalculateGapDistance and GetGapDistanceBetweenWalls and moves the end by the difference; for
 * the Midlle record it changes the joined walls' own records and writes them back. Reverse,
 * LengthenOrShorthenAlreadyDisjoined and the gap changes do nothing unless wallEnds holds a record
 * for the end type.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using MeldaBex.Revit.Extentions.BID.WallJoins.Enums;
using MeldaBex.Geometry;
using MeldaBex.Utilities.SerializationUtils;

namespace MeldaBex.Revit.Extentions.BID.WallJoins
{
    public class WallEnds
    {
        /// <summary>
        /// Wall location curve, taken from the wall by the Wall constructor or set through
        /// SetLocationCurve; the methods below read the live wall's curve instead of this field.
        /// </summary>
        public Curve Lc;
        /// <summary>
        /// Element id of the wall; Reverse, LengthenOrShorthenAlreadyDisjoined and
        /// ChangeGapDistanceOneEnd look the wall up in the active document by it, and
        /// RestoreOriginal receives it.
        /// </summary>
        public ElementId Id;
        /// <summary>
        /// One record per end type; null until AddWallEndInformation first runs, which is why
        /// Reverse and the length and gap operations check it before use.
        /// </summary>
        public SerializableDictionary<WallEndType, WallEndInformation> wallEnds;
        /// <summary>
        /// The float literal 1.0f widens to exactly 1.0 in this double.
        /// </summary>
        public double Ver = 1.0f;

        /// <summary>
        /// Leaves wallEnds null and Id and Lc unset; fields must be assigned before any operation
        /// is used.
        /// </summary>
        public WallEnds()
        {
        }

        /// <summary>
        /// Captures the wall's id and current location curve but no end records; those come from
        /// AddWallEndInformation.
        /// </summary>
        public WallEnds(Wall wall)
        {
            Id = wall.Id;
            Lc = LocationUtils.GetLocationCurveCurve(wall);
        }

        public void SetLocationCurve(Curve locationCurve)
        {
            Lc = locationCurve;
        }

        /// <summary>
        /// Creates the dictionary on first use and stores the record under its EndType, replacing
        /// any earlier record for the same end.
        /// </summary>
        internal void AddWallEndInformation(WallEndInformation information)
        {
            if (wallEnds == null)
            {
                wallEnds = new SerializableDictionary<WallEndType, WallEndInformation>();
            }
            if (wallEnds.ContainsKey(information.EndType))
            {
                wallEnds[information.EndType] = information;
            }
            else
            {
                wallEnds[information.EndType] = information;
            }
        }

        /// <summary>
        /// Flips a shortened end to lengthened or the reverse: the end is restored, then
        /// DisallowWallJoinsToOneEnd is applied with a gap of 0 in the opposite mode. Nothing
        /// happens when the end has no record or when IsShorthenedAndConnectingShorthenedToo holds
        /// for it.
        /// </summary>
        public void Reverse(WallEndType endType, UIApplication uiApp, bool useTypeConfig = false)
        {
            if (wallEnds != null &&
                wallEnds.ContainsKey(endType) &&
                wallEnds[endType] != null)
            {


                if (wallEnds[endType].IsShorthenedAndConnectingShorthenedToo(uiApp.ActiveUIDocument.Document))
                {
                    return;
                }
                var w = WallUtilities.GetWall(Id, uiApp.ActiveUIDocument.Document);

                // Runs its own transactions, so it has to come before t.Start: Revit allows only
                // one open transaction on a document at a time.
                ResoreToOriginalState(endType, uiApp, w);
                Transaction t = new Transaction(uiApp.ActiveUIDocument.Document, "aa");
                t.Start();
                WallJoinsManager wallsManager = new WallJoinsManager(uiApp);
                // The Shortened and Lengthened flags are read after the restore; when neither is
                // set, the transaction commits with no change.
                if (wallEnds[endType].Shortened)
                {
                    wallsManager.DisallowWallJoinsToOneEnd(w, 0,
                            WallShorteningType.LenthenOneEnd, endType, false, true);
                }
                else if (wallEnds[endType].Lengthened)
                {
                    wallsManager.DisallowWallJoinsToOneEnd(w, 0,
                            WallShorteningType.ShorthenOneEnd, endType, false, true);
                }
                t.Commit();

            }
        }

        /// <summary>
        /// No transaction may be open on the active document when this is called, since each step
        /// starts and commits t itself, and each step works on the document as left by the step
        /// before. The end is restored without join changes, its join is allowed, the joined walls'
        /// ends are allowed, then after a regenerate the end is disallowed and allowed once more.
        /// </summary>
        public void ResoreToOriginalState(WallEndType endType, UIApplication uiApp, Wall wall)
        {
            Transaction t = new Transaction(uiApp.ActiveUIDocument.Document, "aa");
            t.Start();
            RestoreOriginalJoinedStateNoAllow(endType, uiApp);
            t.Commit();
            t.Start();
            WallUtilities.AllowWallJoinAtEnd(wall, endType);
            t.Commit();
            t.Start();
            AllowJoining(endType, uiApp);
            t.Commit();


            t.Start();
            uiApp.ActiveUIDocument.Document.Regenerate();
            WallUtilities.DisallowWallJoinAtEnd(wall, endType);
            t.Commit();
            t.Start();
            WallUtilities.AllowWallJoinAtEnd(wall, endType);
            t.Commit();
            t.Start();
            // Moves the wall 0.0001 ft along its line direction. For a wall whose location curve
            // is not a Line the cast gives null, the access throws, and the empty catch skips the
            // move while the transaction still commits.
            try
            {
                wall.Location.Move(((LocationUtils.GetLocationCurveCurve(wall)) as Line).Direction * 0.0001);
            }
            catch
            {
            }
            t.Commit();
        }

        /// <summary>
        /// Restores this end's record, then for each joined wall still in the document allows the
        /// join at its joined end and restores that wall's stored record for that end. Unlike
        /// RestoreOriginalJoinedStateNoAllow it catches nothing, so a joined wall whose stored
        /// record lacks that end raises an exception.
        /// </summary>
        private void RestoreOriginalJoinedState(WallEndType endType, UIApplication uiApp)
        {
            wallEnds[endType].RestoreOriginal(Id, uiApp, endType);
            foreach (var j in wallEnds[endType].JoinsTo)
            {
                var w = j.GetWall(uiApp.ActiveUIDocument.Document);
                if (w != null)
                {
                    WallUtilities.AllowWallJoinAtEnd(w, j.EndType);
                    var joinedWallEnds = MeldaBex.Revit.Extentions.Common.Controls.Modify2MenuCommands.WallJoinsPersistance.GetWallJoinInformation(w);
                    if (joinedWallEnds != null)
                    {
                        joinedWallEnds.wallEnds[j.EndType].RestoreOriginal(joinedWallEnds.Id, uiApp, j.EndType);
                    }
                }
            }
        }

        /// <summary>
        /// Same restore as RestoreOriginalJoinedState but leaves joins untouched; the first
        /// exception ends the whole loop silently, so joined walls after a failing one are not
        /// restored.
        /// </summary>
        private void RestoreOriginalJoinedStateNoAllow(WallEndType endType, UIApplication uiApp)
        {
            try
            {
                wallEnds[endType].RestoreOriginal(Id, uiApp, endType);
                foreach (var j in wallEnds[endType].JoinsTo)
                {
                    var w = j.GetWall(uiApp.ActiveUIDocument.Document);
                    if (w != null)
                    {
                        var joinedWallEnds = MeldaBex.Revit.Extentions.Common.Controls.Modify2MenuCommands.WallJoinsPersistance.GetWallJoinInformation(w);
                        if (joinedWallEnds != null)
                        {
                            joinedWallEnds.wallEnds[j.EndType].RestoreOriginal(joinedWallEnds.Id, uiApp, j.EndType);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Requires a record for endType in wallEnds; allows the join at the joined end of each
        /// joined wall still found in the document.
        /// </summary>
        private void AllowJoining(WallEndType endType, UIApplication uiApp)
        {
            foreach (var j in wallEnds[endType].JoinsTo)
            {
                var w = j.GetWall(uiApp.ActiveUIDocument.Document);
                if (w != null)
                {
                    WallUtilities.AllowWallJoinAtEnd(w, j.EndType);
                }
            }
        }

        /// <summary>
        /// Switches an end to the requested mode, reusing its stored GapDistance. It returns early
        /// when the end is already in that mode, or when a shorten is asked for an end that
        /// IsShorthenedAndConnectingShorthenedToo reports. Otherwise the end is restored first; a
        /// Shortened end asked to lengthen gets LenthenOneEnd, a Lengthened end asked to shorten
        /// gets ShorthenOneEnd, and an end with neither flag is restored and left so.
        /// </summary>
        internal void LengthenOrShorthenAlreadyDisjoined(double gapDistanceInFeet, WallShorteningType shorteningType, WallEndType endType, UIApplication uiApp)
        {
            if (wallEnds != null &&
                wallEnds.ContainsKey(endType) &&
                wallEnds[endType] != null)
            {
                if (wallEnds[endType].IsShorthenedAndConnectingShorthenedToo(uiApp.ActiveUIDocument.Document) &&
                    shorteningType == WallShorteningType.ShorthenOneEnd)
                {
                    return;
                }
                if ((wallEnds[endType].Shortened && shorteningType == WallShorteningType.ShorthenOneEnd) ||
                    (wallEnds[endType].Lengthened && shorteningType == WallShorteningType.LenthenOneEnd))
                {
                    return;
                }

                var w = WallUtilities.GetWall(Id, uiApp.ActiveUIDocument.Document);

                ResoreToOriginalState(endType, uiApp, w);
                Transaction t = new Transaction(uiApp.ActiveUIDocument.Document, "aa");
                t.Start();
                WallJoinsManager wallsManager = new WallJoinsManager(uiApp);
                if (wallEnds[endType].Shortened && shorteningType == WallShorteningType.LenthenOneEnd)
                {
                    wallsManager.DisallowWallJoinsToOneEnd(w, wallEnds[endType].GapDistance,
                            WallShorteningType.LenthenOneEnd, endType, false, true);
                }
                else if (wallEnds[endType].Lengthened && shorteningType == WallShorteningType.ShorthenOneEnd)
                {
                    wallsManager.DisallowWallJoinsToOneEnd(w, wallEnds[endType].GapDistance,
                            WallShorteningType.ShorthenOneEnd, endType, false, true);
                }
                t.Commit();
            }
        }

        /// <summary>
        /// Start and End are changed on this wall itself; Midlle changes the ends of the walls
        /// joined to this wall's middle and saves their records.
        /// </summary>
        internal void ChangeGapDistanceBothEnds(double newGapDistance, UIApplication uiApp)
        {
            ChangeGapDistanceOneEnd(newGapDistance, WallEndType.Start, uiApp);
            ChangeGapDistanceOneEnd(newGapDistance, WallEndType.End, uiApp);
            ChangeGapDistanceOneEndMidlle(newGapDistance, WallEndType.Midlle, uiApp);

        }

        /// <summary>
        /// Acts only on a Shortened end. The measured gap decides the move: measured 0.3 ft and new
        /// 0.5 ft gives dist 0.2, so the end is made 0.2 shorter; new 0.1 gives dist -0.2, so it is
        /// made 0.2 longer, and a dist of exactly 0 goes to MakeWallLonger with 0. A measured -1
        /// leaves the end as it is. GapDistance takes the new value only when the move returns a
        /// point, and only in this in-memory record.
        /// </summary>
        private void ChangeGapDistanceOneEnd(double newGapDistance, WallEndType endType, UIApplication uiApp, bool firstTime = true)
        {
            if (wallEnds != null &&
                 wallEnds.ContainsKey(endType) &&
                 wallEnds[endType] != null)
            {
                double gapDistance = 0;

                double dist = newGapDistance - wallEnds[endType].GapDistance;
                if (wallEnds[endType].Shortened)
                {
                    {
                        var wall = WallUtilities.GetWall(Id, uiApp.ActiveUIDocument.Document);
                        gapDistance = RecalculateGapDistance(wall, endType, uiApp);
                        if (gapDistance != -1)
                        {
                            dist = newGapDistance - gapDistance;
                            if (wall != null)
                            {
                                XYZ pt = null;
                                if (dist > 0)
                                {
                                    // The end type's integer value is passed as the end index of
                                    // the wall.
                                    pt = WallUtilities.MakeWallShorter(wall, (int)endType, dist, uiApp.ActiveUIDocument.Document);
                                }
                                else
                                {
                                    dist = Math.Abs(dist);
                                    pt = WallUtilities.MakeWallLonger(wall, (int)endType, dist, uiApp.ActiveUIDocument.Document);
                                }
                                if (pt != null)
                                {
                                    wallEnds[endType].GapDistance = newGapDistance;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For the Midlle record only: loads each joined wall's stored WallEnds, changes the gap at
        /// the end that meets this wall, and writes that record back with SetWallJoinInformation. A
        /// joined wall with no stored record is passed over.
        /// </summary>
        private void ChangeGapDistanceOneEndMidlle(double newGapDistance, WallEndType endType, UIApplication uiApp)
        {
            if (wallEnds != null &&
                 wallEnds.ContainsKey(endType) &&
                 wallEnds[endType] != null && endType == WallEndType.Midlle)
            {
                foreach (var j in wallEnds[endType].JoinsTo)
                {
                    var w = j.GetWall(uiApp.ActiveUIDocument.Document);
                    if (w != null)
                    {
                        var joinedWallEnds = MeldaBex.Revit.Extentions.Common.Controls.Modify2MenuCommands.WallJoinsPersistance.GetWallJoinInformation(w);
                        if (joinedWallEnds != null)
                        {
                            joinedWallEnds.ChangeGapDistanceOneEnd(newGapDistance, j.EndType, uiApp, false);
                            MeldaBex.Revit.Extentions.Common.Controls.Modify2MenuCommands.WallJoinsPersistance.SetWallJoinInformation(w, joinedWallEnds);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns -1 when no gap can be measured. This happens when the end point is missing, no
        /// joined wall projects, or the joined wall does not lie along this wall's axis (the line
        /// through its ends, for a curved wall too). Callers treat -1 as "leave the end unchanged".
        /// </summary>
        private double RecalculateGapDistance(Wall wall, WallEndType endType, UIApplication uiApp)
        {
            // The end type's integer value picks the end point; a null point gives -1 at once.
            XYZ pt = WallUtilities.GetWallEndPoint(wall, (int)endType);
            LocationCurve locationCurve = LocationUtils.GetLocationCurve(wall);
            if (pt != null)
            {
                foreach (var j in wallEnds[endType].JoinsTo)
                {
                    var joinedWall = j.GetWall(uiApp.ActiveUIDocument.Document);
                    // A joined wall deleted since the record was stored is passed over.
                    if (joinedWall == null)
                    {
                        continue;
                    }
                    LocationCurve locationCurveJoined = LocationUtils.GetLocationCurve(joinedWall);
                    XYZ ptJoined = ProjectionUtils.GetPointProjected(WallUtilities.LengthenCurve(locationCurveJoined.Curve,
                                        uiApp.ActiveUIDocument.Document), pt);
                    if (ptJoined != null)
                    {
                        var v = VectorUtils.GetVector(pt, ptJoined);
                        var d = locationCurve.Curve.GetVectorOfCurve();
                        // Accepted when the vector from the end to the projected point matches
                        // this wall's curve vector in either sense.
                        if (v.IsAlmostEqualTo(d) || v.IsAlmostEqualTo(d.Negate()))
                        {
                            return GetGapDistanceBetweenWalls(wall, joinedWall, endType, j.EndType, uiApp);
                        }
                        // Second try, for a straight joined wall only: the joined line is
                        // intersected with the unbounded line through this wall's two end points,
                        // and the same direction test is applied to that point. Any exception here
                        // is swallowed and ends in -1.
                        try
                        {
                            if ((locationCurveJoined.Curve as Line) != null)
                            {
                                Line unboundAxis = LineUtils.NewLineUnbound(CurveUtils.GetEndPoint(locationCurve.Curve, 0), VectorUtils.GetVector(CurveUtils.GetEndPoint(locationCurve.Curve, 0), CurveUtils.GetEndPoint(locationCurve.Curve, 1)));
                                if (locationCurveJoined.Curve is Line)
                                {
                                    ptJoined = IntersectionUtils.GetLinesIntersectionPoint(unboundAxis, (locationCurveJoined.Curve as Line));
                                    if (ptJoined != null)
                                    {
                                        v = VectorUtils.GetVector(pt, ptJoined);
                                        d = locationCurve.Curve.GetVectorOfCurve();
                                        if (v.IsAlmostEqualTo(d) || v.IsAlmostEqualTo(d.Negate()))
                                        {
                                            return GetGapDistanceBetweenWalls(wall, joinedWall, endType, j.EndType, uiApp);
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                        // Only the first joined wall that gives a projection decides: if neither
                        // test matches, -1 is returned without trying the remaining joined walls.
                        return -1;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Gap = distance from wall0's end to the nearer side face of wall1. Both face planes are
        /// hit by wall0's unbounded axis through its ends, and the nearer hit is the face that looks
        /// toward the end.
        /// For example, with the end 0.3 ft from one face and 1.1 ft from the other, the result is
        /// 0.3.
        /// </summary>
        private double GetGapDistanceBetweenWalls(Wall wall0, Wall wall1,
            WallEndType wall0EndType,
            WallEndType wall1EndType,
            UIApplication uiApp)
        {
            var locationCurveWall0 = LocationUtils.GetLocationCurve(wall0);
            Plane p0, p1;
            WallUtilities.GetWallSideFacesPlanes(wall1, out p0, out p1);
            var axis = LineUtils.NewLine(CurveUtils.GetEndPoint(locationCurveWall0.Curve, 0), CurveUtils.GetEndPoint(locationCurveWall0.Curve, 1), false);
            // Two points on the unbound line through wall0's end points define the line
            // intersected with each side-face plane of wall1.
            XYZ axisStart = axis.Evaluate(0, false);
            XYZ axisEnd = axis.Evaluate(1, false);
            XYZ hit0 = IntersectionUtils.LinePlaneIntersection(p0.Normal, p0.Origin, axisStart, axisEnd);
            XYZ hit1 = IntersectionUtils.LinePlaneIntersection(p1.Normal, p1.Origin, axisStart, axisEnd);
            // The end type's integer value serves as the curve end index; on a tie dist1 is
            // returned.
            XYZ endPoint = CurveUtils.GetEndPoint(locationCurveWall0.Curve, (int)wall0EndType);
            double dist0 = endPoint.DistanceTo(hit0);
            double dist1 = endPoint.DistanceTo(hit1);
            if (dist0 < dist1)
            {
                return dist0;
            }
            else
            {
                return dist1;
            }
        }
    }
}
