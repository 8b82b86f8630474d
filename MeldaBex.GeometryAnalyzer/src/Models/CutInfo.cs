/*
 * CutInfo describes one cut found on a parsed beam: the main face it is measured against, the
 * faces that make up the cut, the side it sits on, the host beam and the element that cut it. The
 * static helpers classify cuts from their geometry. IsCleanCutFace and CheckIfFacePlaneCutIsClean
 * test whether a face's plane slices the beam without crossing other edges. The DefinePosible*
 * methods choose a CutType from face counts, face kinds and side positions, and mostly rely on
 * CheckIfCutGoesThrough, which reads the touched sides from HostSolidData.BF. Most helpers turn
 * any exception into false or CutType.Undifiend instead of rethrowing.
 */
using MeldaBex.Geometry;
using MeldaBex.GeometryAnalyzer.Enums;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using MeldaBex.GeometryAnalyzer.ValueObjects;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using MeldaBex.Utilities;

namespace MeldaBex.GeometryAnalyzer.Models
{
    /// <summary>
    /// Holds a single cut's data; the classifiers read Position, MainFace, CutFaces and
    /// HostSolidData, so these should be filled before any classification runs.
    /// </summary>
    public class CutInfo
    {
        public CutType Type;
        public CutPosition Position;
        public FaceInfo MainFace;
        /// <summary>
        /// Starts as an empty list so the Count, All and Any checks need no null guard; All on an
        /// empty list is true, so the count checks are what rule out cuts with no faces.
        /// </summary>
        public List<FaceInfo> CutFaces = new List<FaceInfo>();
        public List<FaceInfo> CutFacesOnSamePlanes = new List<FaceInfo>();
        /// <summary>
        /// Both CheckIfCutGoesThrough overloads that take only a CutInfo return false while this is
        /// null, so every through-cut test fails until it is set.
        /// </summary>
        public IParsedBeam HostSolidData { get; set; }
        public Element CuttingElement { get; set; }
        public bool IsDummyCut { get; set; }

        /// <summary>
        /// Reads MainFace.P directly, so it throws if MainFace has not been assigned.
        /// </summary>
        public Plane MainFacePlane
        {
            get { return MainFace.P; }
        }

        /// <summary>
        /// A face is clean only if it is planar, is not parallel to the back, front, top or bottom
        /// bounding planes, and its centre plane meets the back plane. If its plane crosses all
        /// four fence lines strictly inside them it is rejected; otherwise the edge test in
        /// CheckIfFacePlaneCutIsClean decides.
        /// </summary>
        public static bool IsCleanCutFace(FaceInfo fI, BoundingPlanes bp, List<FaceInfo> facesAll)
        {
            // Every branch below sets this, so the initial true never survives on its own.
            bool isClean = true;
            try
            {
                if (fI.F is PlanarFace)
                {
                    //cond 1: no parallel faces
                    if (!VectorUtils.AreParallel(fI.PlaneByCenter.Normal, bp.Back.Normal) && !VectorUtils.AreParallel(fI.PlaneByCenter.Normal, bp.Front.Normal) && !VectorUtils.AreParallel(fI.PlaneByCenter.Normal, bp.Top.Normal) && !VectorUtils.AreParallel(fI.PlaneByCenter.Normal, bp.Bottom.Normal))
                    {
                        // A null line means the face plane does not meet the back plane, so the
                        // face cannot be a clean cut.
                        if (IntersectionUtils.PlanePlaneIntersection(fI.PlaneByCenter, bp.Back) != null)
                        {
                            XYZ iTableFenceLPoint = IntersectionUtils.CurvePlaneIntersection(bp.TableFenceL, fI.PlaneByCenter, true);
                            XYZ iTableFenceOpsLPoint = IntersectionUtils.CurvePlaneIntersection(bp.TableFenceOpositeL, fI.PlaneByCenter, true);

                            XYZ iBoardTopFenceLPoint = IntersectionUtils.CurvePlaneIntersection(bp.BoardTopFenceL, fI.PlaneByCenter, true);
                            XYZ iBoardTopOpositeFenceLPoint = IntersectionUtils.CurvePlaneIntersection(bp.BoardTopOpositeFenceL, fI.PlaneByCenter, true);

                            // Any miss, meaning no hit or a hit outside a line or on its end point
                            // within 0.0001, sends the face to the edge test. The face is marked
                            // not clean only when all four lines are crossed strictly inside.
                            if (iTableFenceLPoint == null || !CurveUtils.IsOnCurveAndNotEndPoint(bp.TableFenceL, iTableFenceLPoint, 0.0001) ||
                                iTableFenceOpsLPoint == null || !CurveUtils.IsOnCurveAndNotEndPoint(bp.TableFenceOpositeL, iTableFenceOpsLPoint, 0.0001) ||
                                iBoardTopFenceLPoint == null || !CurveUtils.IsOnCurveAndNotEndPoint(bp.BoardTopFenceL, iBoardTopFenceLPoint, 0.0001) ||
                                iBoardTopOpositeFenceLPoint == null || !CurveUtils.IsOnCurveAndNotEndPoint(bp.BoardTopOpositeFenceL, iBoardTopOpositeFenceLPoint, 0.0001))
                            {
                                isClean = CheckIfFacePlaneCutIsClean(fI, facesAll, false);
                            }
                            else
                            {
                                isClean = false;
                            }
                        }
                        else
                        {
                            isClean = false;
                        }
                    }
                    else
                    {
                        isClean = false;
                    }
                }
                else
                {
                    isClean = false;
                }
            }
            catch
            {
                isClean = false;
            }
            return isClean;
        }
        
        /// <summary>
        /// Checks every other face that is not coplanar with fI. An edge the centre plane of fI
        /// passes through strictly between its end points makes the cut unclean. So does an edge
        /// touched only at an end point when neither fI nor a coplanar joined face of fI touches
        /// that face.
        /// </summary>
        public static bool CheckIfFacePlaneCutIsClean(FaceInfo fI, List<FaceInfo> facesAll, bool draw = false)
        {
            bool isClean = true;
            try
            {
                foreach (FaceInfo fIToIntersect in facesAll)
                {
                    // Faces are matched by GUID, so fI itself is skipped even when it also appears
                    // in facesAll.
                    if (fI.GUID != fIToIntersect.GUID)
                    {
                        if (!PlaneUtils.IsTheSamePlane(fI.P, fIToIntersect.P))
                        {
                            foreach (Edge e in fIToIntersect.EdgesAll)
                            {
                                XYZ iEdgePoint = IntersectionUtils.CurvePlaneIntersection(e.AsCurve(), fI.PlaneByCenter, false);
                                if (iEdgePoint != null)
                                {
                                    XYZ p1 = CurveUtils.GetEndPoint(e.AsCurve(), 0);
                                    XYZ p2 = CurveUtils.GetEndPoint(e.AsCurve(), 1);
                                    // Edges lying in the plane are ignored, because every point on
                                    // them would count as an intersection.
                                    if (!PlaneUtils.LineLiesOnThePlane(fI.PlaneByCenter, e.AsCurve()))
                                    {
                                        // Example: an edge from (0,0,0) to (1,0,0) meeting the
                                        // plane x = 0.5 gives (0.5,0,0), which matches neither end
                                        // point, so the plane cuts through that face and the
                                        // result is false.
                                        if (!p1.IsTwoPointsEqualByDoubleComparison(iEdgePoint, 0.0001) && !p2.IsTwoPointsEqualByDoubleComparison(iEdgePoint, 0.0001))
                                        {
                                            isClean = false;
                                            break;
                                        }
                                        else if (p1.IsTwoPointsEqualByDoubleComparison(iEdgePoint, 0.0001) || p2.IsTwoPointsEqualByDoubleComparison(iEdgePoint, 0.0001))
                                        {
                                            //check fI is not connected to fJ by at least 1 point
                                            if (!FaceInfo.IsConnectedToFaceAtleastByOnePoint(fI, fIToIntersect))
                                            {
                                                // A coplanar face joined to fI acts as part of the
                                                // same cut surface, so its contact with the other
                                                // face is enough.
                                                List<JoinedFacesInfo> fIsSameFaces = fI.JoinedFaces.FindAll(x => PlaneUtils.IsTheSamePlane(x.JoinedFace.P, fI.P));
                                                // The continue moves on to the next edge of the same
                                                // face, so the edge does not count against the cut.
                                                if (!CollectionUtils.IsNullOrEmptyIList(fIsSameFaces) && fIsSameFaces.Any(jfi => FaceInfo.IsConnectedToFaceAtleastByOnePoint(jfi.JoinedFace, fIToIntersect))) { continue; }
                                                isClean = false;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            // Stops the outer loop too as soon as one face fails.
                            if (!isClean) { break; }
                        }
                    }
                }
            }
            catch
            {
                isClean = false;
            }
            return isClean;
        }

        /// <summary>
        /// A clean cut face counts as an end cut when its plane, rebuilt from the face normal and
        /// centre, meets both the table-side and fence-side planes and the two resulting lines
        /// intersect. There is no catch here, so exceptions outside IsCleanCutFace reach the
        /// caller.
        /// </summary>
        public static bool IsCutFaceIsEndCut(FaceInfo fI, BoundingPlanes bp, List<FaceInfo> facesAll)
        {
            bool isEnd = false;
            if (IsCleanCutFace(fI, bp, facesAll))
            {
                Plane cutPlane = PlaneUtils.NewPlane(fI.N, fI.C);
                Plane tableSidePlabe = bp.TableSide;
                Line tableSideIntersection = IntersectionUtils.PlanePlaneIntersection(cutPlane, tableSidePlabe);
                if (tableSideIntersection != null)
                {
                    Plane fenceSidePlabe = bp.FenceSide;
                    Line fenceSideIntersection = IntersectionUtils.PlanePlaneIntersection(cutPlane, fenceSidePlabe);
                    if (fenceSideIntersection != null)
                    {
                        if (tableSideIntersection.GetLinesIntersectionPoint(fenceSideIntersection) != null)
                        {
                            isEnd = true;
                        }
                    }
                }
            }

            return isEnd;
        }
        
        /// <summary>
        /// The cut needs only planar faces, a count of 2, 3 or 5, a Top, Bottom, Back or Front
        /// position, and it must go through the beam. Two faces with none parallel to the position
        /// side give BirdsMouth; every other match gives SeatCut, for example three planar through
        /// faces on Top.
        /// </summary>
        public static CutType DefinePosibleLapOrBirdCutTypeByFaces(IParsedBeam BeamData, CutInfo cut)
        {
            CutType posType = CutType.Undifiend;
            try
            {
                if (cut.CutFaces.All(x => x.F is PlanarFace))
                {
                    if (cut.CutFaces.Count == 2 || cut.CutFaces.Count == 3 || cut.CutFaces.Count == 5)
                    {
                        if (cut.Position == CutPosition.Bottom || cut.Position == CutPosition.Top || cut.Position == CutPosition.Back || cut.Position == CutPosition.Front)
                        {
                            // The through test uses cut.HostSolidData, while BeamData is used only
                            // for the parallel check, so the two are expected to describe the same
                            // beam.
                            if (CheckIfCutGoesThrough(cut))
                            {
                                if (cut.CutFaces.Count == 2 && !IsAnyCutFaceParallelToCutPosition(BeamData, cut))
                                {
                                    posType = CutType.BirdsMouth;
                                }
                                else
                                {
                                    posType = CutType.SeatCut;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                posType = CutType.Undifiend;
            }

            return posType;
        }

        /// <summary>
        /// Returns true when a cut face normal almost equals the bounding plane normal for the
        /// cut's side, or the normal of any beam face at that side. Because the normals are
        /// compared as vectors, a face pointing the opposite way does not match. Exceptions give
        /// false.
        /// </summary>
        public static bool IsAnyCutFaceParallelToCutPosition(IParsedBeam BeamData, CutInfo cut)
        {
            try
            {
                CutPosition currentPosition = cut.Position;
                Plane cutPositionPlane = BeamData.BP.GetBoundingPlaneByPosition(currentPosition);
                if (cut.CutFaces.Any(cf => cutPositionPlane.Normal.IsAlmostEqualTo(cf.N)))
                {
                    return true;
                }
                else
                {
                    List<FaceInfo> cutPosFaces = BeamData.BF.GetFacesByPosition(currentPosition);
                    if (!CollectionUtils.IsNullOrEmptyIList(cutPosFaces))
                    {
                        return cut.CutFaces.Any(cf => cutPosFaces.Any(cpf => cpf.N.IsAlmostEqualTo(cf.N)));
                    }
                }
            }
            catch
            {
                
            }
            return false;
        }

        /// <summary>
        /// The branches are tested in order and the first match wins. Two cylinders, or three faces
        /// with two cylinders, give RoundOpening without any closed-loop check. The next checks
        /// need a closed loop on the main face and look at the counts of planar and cylindrical
        /// faces. Three planar, through and perpendicular faces with no closed loop also give
        /// RectangularOpening.
        /// </summary>
        public static CutType DefinePosibleOpeningCutTypeByFaces(CutInfo cut)
        {
            CutType posType = CutType.Undifiend;
            
            try
            {
                List<Edge> closedLoopEgdes = null;
                // This runs before any branch, so an exception here makes even a round opening
                // come back as Undifiend.
                bool isClosedLoopOnMainFace = FaceInfo.IsClosedLoopOnMainFace(cut.MainFace, cut.CutFaces, ref closedLoopEgdes);

                if (cut.CutFaces.Count == 2 && cut.CutFaces.All(x => x.F is CylindricalFace) ||
                    (cut.CutFaces.Count == 3 && cut.CutFaces.Count(x => x.F is CylindricalFace) == 2))
                {
                    posType = CutType.RoundOpening;
                }
                else if ((isClosedLoopOnMainFace && cut.CutFaces.Count == 4 && cut.CutFaces.All(x => x.F is PlanarFace)) ||
                    (isClosedLoopOnMainFace && cut.CutFaces.Count == 5 && cut.CutFaces.All(x => x.F is PlanarFace)))
                {
                    posType = CutType.RectangularOpening;
                }
                else if ((isClosedLoopOnMainFace && cut.CutFaces.Count == 4 &&
                    cut.CutFaces.Count(x => x.F is CylindricalFace) == 2 &&
                    cut.CutFaces.Count(x => x.F is PlanarFace) == 2) ||
                    (isClosedLoopOnMainFace && cut.CutFaces.Count == 5 &&
                    cut.CutFaces.Count(x => x.F is CylindricalFace) == 2 &&
                    cut.CutFaces.Count(x => x.F is PlanarFace) == 3))
                {
                    posType = CutType.Mortise;
                }
                else if (isClosedLoopOnMainFace &&
                    ((cut.CutFaces.Count == 8 && cut.CutFaces.Count(x => x.F is PlanarFace) == 8) ||
                    (cut.CutFaces.Count == 8 &&
                    cut.CutFaces.Count(x => x.F is CylindricalFace) == 4 &&
                    cut.CutFaces.Count(x => x.F is PlanarFace) == 4)))
                {
                    posType = CutType.MortiseRadius;
                }
                else if (!isClosedLoopOnMainFace && cut.CutFaces.Count == 3)
                {
                    if (cut.CutFaces.Count(x => x.F is PlanarFace) == 3 &&
                        CheckIfCutGoesThrough(cut) &&
                        FaceInfo.CheckIfConnectedFacesArePerpendicular(cut.CutFaces))//all 3 faces should be connected and perpendicular
                    {
                        posType = CutType.RectangularOpening;
                    }
                }
            }
            catch
            {
                posType = CutType.Undifiend;
            }

            return posType;
        }
        
        /// <summary>
        /// Housing needs three or four planar faces on Top, Bottom, Back or Front that are joined
        /// at right angles and do not pass through the beam.
        /// </summary>
        public static CutType DefinePosibleHousingCutTypeByFaces(CutInfo cut)
        {
            CutType posType = CutType.Undifiend;

            try
            {
                if (cut.CutFaces.All(x => x.F is PlanarFace))
                {
                    if (cut.CutFaces.Count == 3 || cut.CutFaces.Count == 4)
                    {
                        if (cut.Position == CutPosition.Bottom || cut.Position == CutPosition.Top || cut.Position == CutPosition.Back || cut.Position == CutPosition.Front)
                        {
                            if (!CheckIfCutGoesThrough(cut) && FaceInfo.CheckIfConnectedFacesArePerpendicular(cut.CutFaces))
                            {
                                posType = CutType.Housing;
                            }
                        }
                    }
                }
            }
            catch
            {
                posType = CutType.Undifiend;
            }

            return posType;
        }

        /// <summary>
        /// Uses a local copy of Position, so any side correction made by the full overload is
        /// dropped here.
        /// </summary>
        public static bool CheckIfCutGoesThrough(CutInfo cut)
        {
            if (cut != null && cut.HostSolidData != null)
            {
                // FindCutPositions gives the beam sides that the cut faces touch, and these drive
                // the through test.
                List<CutPosition> allSides = cut.HostSolidData.BF.FindCutPositions(cut.CutFaces); CutPosition currentCutPos = cut.Position;
                return CheckIfCutGoesThrough(cut, allSides, ref currentCutPos, false);
            }
            return false;
        }

        /// <summary>
        /// Same test, but the corrected side is returned through recalculatedPosition, which starts
        /// as cut.Position.
        /// </summary>
        public static bool CheckIfCutGoesThrough(CutInfo cut, ref CutPosition recalculatedPosition)
        {
            if (cut != null && cut.HostSolidData != null)
            {
                List<CutPosition> allSides = cut.HostSolidData.BF.FindCutPositions(cut.CutFaces); 
                recalculatedPosition = cut.Position;
                return CheckIfCutGoesThrough(cut, allSides, ref recalculatedPosition, false);
            }
            return false;
        }

        /// <summary>
        /// The branch is chosen by cut.Position, not by currentCutPos. Left, Right and other
        /// positions always return false. Any exception also returns false, leaving currentCutPos
        /// as far as it got.
        /// </summary>
        public static bool CheckIfCutGoesThrough(CutInfo cut, List<CutPosition> allSides, ref CutPosition currentCutPos, bool checkIfAllSidesContainCurrentPos = false)
        {
            bool isThrough = false;

            try
            {
                if (cut.Position == CutPosition.Bottom || cut.Position == CutPosition.Top)
                {
                    // A Top or Bottom cut goes through when it reaches both Front and Back.
                    isThrough = allSides.Any(x => x == CutPosition.Front) && allSides.Any(x => x == CutPosition.Back);

                    if (!isThrough)
                    {

                        // Example: a Top cut touching Top, Bottom and Back fails the Front/Back
                        // test, passes this one, and is moved to Back. The Back/Front move happens
                        // whether or not this second test passes.
                        isThrough = allSides.Any(x => x == CutPosition.Bottom) && allSides.Any(x => x == CutPosition.Top);
                        //Because of situations when two faces are having the same normal to the beam,, like cutting a beam at one side or end cut by a cylinder
                        //because then finding of side goes wrong
                        if (allSides.Any(x => x == CutPosition.Back))
                        {
                            currentCutPos = CutPosition.Back;
                        }
                        else if (allSides.Any(x => x == CutPosition.Front))
                        {
                            currentCutPos = CutPosition.Front;
                        }

                    }
                    else if (checkIfAllSidesContainCurrentPos)
                    {
                        CutPosition pos = currentCutPos;
                        if (!allSides.Any(s => s == pos))
                        {
                            if (allSides.Any(x => x == CutPosition.Bottom))
                            {
                                currentCutPos = CutPosition.Bottom;
                            }
                            else if (allSides.Any(x => x == CutPosition.Top))
                            {
                                currentCutPos = CutPosition.Top;
                            }
                        }
                    }
                }
                else if (cut.Position == CutPosition.Back || cut.Position == CutPosition.Front)
                {
                    // A Back or Front cut goes through when it reaches both Top and Bottom;
                    // failing that, reaching Back and Front also counts, and the side is then
                    // moved to Bottom or Top.
                    isThrough = allSides.Any(x => x == CutPosition.Bottom) && allSides.Any(x => x == CutPosition.Top);

                    if (!isThrough)
                    {
                        isThrough = allSides.Any(x => x == CutPosition.Back) && allSides.Any(x => x == CutPosition.Front);

                        if (isThrough)
                        {
                            if (allSides.Any(x => x == CutPosition.Bottom))
                            {
                                currentCutPos = CutPosition.Bottom;
                            }
                            else if (allSides.Any(x => x == CutPosition.Top))
                            {
                                currentCutPos = CutPosition.Top;
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            return isThrough;
        }

        /// <summary>
        /// Swaps Left/Right, Top/Bottom and Front/Back; any other value is returned unchanged.
        /// </summary>
        public static CutPosition GetOpositePosition(CutPosition cutPosition)
        {
            switch (cutPosition)
            {
                case CutPosition.Left: { return CutPosition.Right; }
                case CutPosition.Right: { return CutPosition.Left; }
                case CutPosition.Top: { return CutPosition.Bottom; }
                case CutPosition.Bottom: { return CutPosition.Top; }
                case CutPosition.Front: { return CutPosition.Back; }
                case CutPosition.Back: { return CutPosition.Front; }
                default: { return cutPosition; }
            }
        }
    }
}
