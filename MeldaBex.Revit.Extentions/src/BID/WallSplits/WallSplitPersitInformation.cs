/*
 * Holds the split records of one wall, one per end, and changes the gap at those ends by moving
 * the wall's end point. For an end that has a wall after its gap, the current gap is measured from
 * geometry, the wall after the gap is read from its own stored data, and this wall is made shorter
 * or longer by the needed amount. The stored gap changes only when the move returns a point.
 * WallSplitPersistance writes this object to the wall and reads it back.
 */
using System;
using MeldaBex.Utilities.SerializationUtils;
using MeldaBex.Revit.Extentions.BID.WallJoins;
using MeldaBex.Revit.Extentions.BID.WallJoins.Enums;

namespace MeldaBex.Revit.Extentions.BID.WallSplits
{
    public class WallSplitPersitInformation
    {
        #region attributes
        /// <summary>
        /// Keyed by wall end, so it holds at most one record for Start and one for End.
        /// </summary>
        public SerializableDictionary<WallEndType, WallSplitPersitInfo> WallEndsSplits;
        public double SchemaVersion = 1;
        #endregion 

        public WallSplitPersitInformation()
        {
            WallEndsSplits = new SerializableDictionary<WallEndType, WallSplitPersitInfo>();
        }

        /// <summary>
        /// Overwrites an existing record for the same end, so calling twice for one end keeps only
        /// the later record.
        /// </summary>
        public void AddSplit(WallEndType wallEnd, WallSplitPersitInfo splitInfo)
        {
            if (WallEndsSplits.ContainsKey(wallEnd))
            {
                WallEndsSplits[wallEnd] = splitInfo; 
            }
            else
            {
                WallEndsSplits.Add(wallEnd, splitInfo);
            }
        }

        /// <summary>
        /// Start is handled before End; an end without a record is skipped.
        /// </summary>
        public void ChangeGapDistanceBothEnds(double newGapDistance, Autodesk.Revit.DB.Document doc)
        {
            ChangeGapDistanceOneEnd(newGapDistance, WallEndType.Start, doc);
            ChangeGapDistanceOneEnd(newGapDistance, WallEndType.End, doc); 
        }

        private void ChangeGapDistanceOneEnd(double newGapDistance, WallEndType endType, Autodesk.Revit.DB.Document doc, bool firstTime=true)
        {
            if (WallEndsSplits != null && WallEndsSplits.ContainsKey(endType) && WallEndsSplits[endType] != null)
            {
                double gapDistanceOfOpositWall = 0;
                if (!string.IsNullOrWhiteSpace(WallEndsSplits[endType].SplittedWallAfterGapUID))
                {
                    Autodesk.Revit.DB.Wall currentWall = WallUtilities.GetWall(WallEndsSplits[endType].WallUID, doc);
                    gapDistanceOfOpositWall = RecalculateGapDistance(currentWall, endType, doc);
                    // -1 means the gap could not be measured, and nothing is moved or stored for
                    // this end.
                    if (gapDistanceOfOpositWall != -1)
                    {
                        WallSplitPersitInformation wallSplitInfoOfOpositWall = WallSplitPersistance.GetWallSplitsInformation(WallUtilities.GetWall(WallEndsSplits[endType].SplittedWallAfterGapUID, doc));
                        double factorMultiply = double.MinValue;
                        // When the wall after the gap already records the new gap at both of its
                        // ends, this wall takes the whole remaining difference; otherwise it takes
                        // half, leaving the other half to the wall after the gap.
                        if (wallSplitInfoOfOpositWall.WallEndsSplits.ContainsKey(WallEndType.Start) &&
                            MeldaBex.Utilities.DoubleUtilities.IsDoublesEqual(newGapDistance, wallSplitInfoOfOpositWall.WallEndsSplits[WallEndType.Start].GapDistance) &&
                            wallSplitInfoOfOpositWall.WallEndsSplits.ContainsKey(WallEndType.End) &&
                            MeldaBex.Utilities.DoubleUtilities.IsDoublesEqual(newGapDistance, wallSplitInfoOfOpositWall.WallEndsSplits[WallEndType.End].GapDistance))
                        {
                            factorMultiply = 1;
                        }
                        else
                        {
                            factorMultiply = 2;
                        }

                        // Example: a measured gap of 0.5 and a new gap of 1.0 with factor 2 give
                        // 0.25, so the end is pulled back by 0.25; a new gap of 0.2 with factor 1
                        // gives -0.3, so the end is pushed out by 0.3.
                        double newGapDistanceCalculated = -(gapDistanceOfOpositWall - newGapDistance) / factorMultiply;
                        
                        if (currentWall != null)
                        {
                            Autodesk.Revit.DB.XYZ newPoint = null;
                            if (newGapDistanceCalculated > 0)
                            {
                                newPoint = WallUtilities.MakeWallShorter(currentWall, (int)endType, newGapDistanceCalculated, doc);
                            }
                            else
                            {
                                newGapDistanceCalculated = Math.Abs(newGapDistanceCalculated); 
                                newPoint = WallUtilities.MakeWallLonger(currentWall, (int)endType, newGapDistanceCalculated, doc);
                            }

                            // A null point from the move leaves the stored gap as it was.
                            if (newPoint != null)
                            {
                                this.WallEndsSplits[endType].GapDistance = newGapDistance;  
                            } 
                        } 
                    }
                }
                else
                {
                    // An end with no wall after the gap has nothing to move. Its entry still
                    // records the new gap, so the walls beside this one see it at both ends.
                    this.WallEndsSplits[endType].GapDistance = newGapDistance;  
                }
            } 
        }

        /// <summary>
        /// Measures the gap only when this wall's end lies on the extended location line of the
        /// wall after the gap, that is, when the two walls line up; otherwise returns -1. The end
        /// facing this one on the other wall is the opposite end type: this wall's Start meets the
        /// other's End, and the reverse.
        /// </summary>
        private double RecalculateGapDistance(Autodesk.Revit.DB.Wall wall, MeldaBex.Revit.Extentions.BID.WallJoins.Enums.WallEndType endType, Autodesk.Revit.DB.Document doc)
        {
            Autodesk.Revit.DB.XYZ pointWallToEval = WallUtilities.GetWallEndPoint(wall, (int)endType);
            Autodesk.Revit.DB.LocationCurve currentLocation = Geometry.LocationUtils.GetLocationCurve(wall);
            if (pointWallToEval != null)
            {
                Autodesk.Revit.DB.Wall wallAfterGap = WallUtilities.GetWall(WallEndsSplits[endType].SplittedWallAfterGapUID, doc);
                Autodesk.Revit.DB.LocationCurve locationOfWallAfterGap = Geometry.LocationUtils.GetLocationCurve(wallAfterGap);
                Autodesk.Revit.DB.XYZ pointProjectedOfWallAfterGap = Geometry.ProjectionUtils.GetPointProjected(WallUtilities.LengthenCurve(locationOfWallAfterGap.Curve, doc), pointWallToEval);
                if (pointProjectedOfWallAfterGap != null && pointProjectedOfWallAfterGap.IsAlmostEqualTo(pointWallToEval))
                {
                    Autodesk.Revit.DB.XYZ vector = Geometry.VectorUtils.GetVector(pointWallToEval, pointProjectedOfWallAfterGap);
                    Autodesk.Revit.DB.XYZ direction = Geometry.VectorUtils.GetVectorOfCurve(currentLocation.Curve);

                    WallEndType endTypeToCalculateInWallAfter = WallEndType.Start;
                    if (endType == WallEndType.Start)
                    {
                        endTypeToCalculateInWallAfter = WallEndType.End;
                    }
                    return GetGapDistanceBetweenWalls(wall, wallAfterGap, endType, endTypeToCalculateInWallAfter, doc);
                }
            }


            return -1;
        }

        /// <summary>
        /// Measures between the two end points along wall0's location-line direction, reversed when
        /// wall0's Start faces wall1's End, since from a start point the other wall lies against
        /// the line's direction.
        /// </summary>
        private double GetGapDistanceBetweenWalls(Autodesk.Revit.DB.Wall wall0, Autodesk.Revit.DB.Wall wall1, WallEndType wall0EndType, WallEndType wall1EndType, Autodesk.Revit.DB.Document doc)
        {
            Autodesk.Revit.DB.XYZ pointWall0 = WallUtilities.GetWallEndPoint(wall0, (int)wall0EndType);
            Autodesk.Revit.DB.XYZ pointWall1 = WallUtilities.GetWallEndPoint(wall1, (int)wall1EndType);
            double distanceBetweenWalls = -1;
            if (wall0EndType == WallEndType.Start && wall1EndType == WallEndType.End)
            {
                distanceBetweenWalls = Geometry.VectorUtils.GetDistanceByVector(pointWall0, pointWall1,
                    Geometry.LocationUtils.GetVectorOfElementLocationLine(wall0).Negate(), -1);
            }
            else
            {
                distanceBetweenWalls = Geometry.VectorUtils.GetDistanceByVector(pointWall0, pointWall1,
                    Geometry.LocationUtils.GetVectorOfElementLocationLine(wall0), -1);
            }
            return distanceBetweenWalls;

        }

    }
}
