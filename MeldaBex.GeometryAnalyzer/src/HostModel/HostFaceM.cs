/*
 * Wraps one face of a host element: it builds a local frame for the face (normal plus x and y
 * vectors), uses that frame to build a planar profile of the face's edges, and then matches the
 * profile's closed loops against host openings. The frame must exist before the profile is built,
 * because InitFaceProfile reads _faceVectors. The frame can come from the face itself, from its
 * slope, or from the profile curve nearest a given point, and that last route needs a profile
 * already built. When the face carries a non-identity link transform, the profile and its plane
 * are moved by it. AnalyzeOpenings appends results to Openings, and SetFaceVectors copies the
 * frame back onto the FaceInfo.
 */
using MeldaBex.ElementUtils;
using MeldaBex.Geometry;
using MeldaBex.GeometryAnalyzer.Analyzers;
using MeldaBex.GeometryAnalyzer.Analyzers.Utils;
using MeldaBex.GeometryAnalyzer.DataClasses;
using MeldaBex.GeometryAnalyzer.Models;
using MeldaBex.GeometryAnalyzer.Utils;
using MeldaBex.GeometryAnalyzer.ValueObjects;
using MeldaBex.Utilities;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MeldaBex.GeometryAnalyzer.HostModel
{
    public class HostFaceM
    {
        #region Properties
        private string _guid;
        private LayerType _layer;
        HostM _parentHostM;
        FaceInfo _faceI;
        FrameVectorBase _faceVectors;
        ProfileByVectors _hostFaceProfileAnalyzer;
        public string Guid { get => _guid; set => _guid = value; }
        public LayerType Layer { get => _layer; set => _layer = value; }
        public HostM ParentHostM { get => _parentHostM; set => _parentHostM = value; }
        public FaceInfo FaceI { get => _faceI; set => _faceI = value; }
        public FrameVectorBase FaceVectors { get => _faceVectors; set => _faceVectors = value; }
        /// <summary>
        /// Filled only by AnalyzeOpenings, which appends without clearing, so each call adds one
        /// entry per closed loop again.
        /// </summary>
        public List<HostOpening> Openings = new List<HostOpening>();
        public HostFaceM(HostM parent, FaceInfo faceI)
        {
            _parentHostM = parent;
            _faceI = faceI;
            // The face's stable representation GUID becomes this wrapper's identity; Layer keeps
            // its default unless the three-argument constructor is used.
            _guid = faceI.StableReprezentationGuid;
        }
        public HostFaceM(HostM parent, LayerType layer, FaceInfo faceI) : this(parent, faceI)
        {
            _layer = layer;
        }
        /// <summary>
        /// Stays null until a profile has been built; openings created for loops with no matching
        /// host opening take this value.
        /// </summary>
        public Transform AppliedTransform
        {
            get
            {
                if (_hostFaceProfileAnalyzer != null)
                {
                    return _hostFaceProfileAnalyzer.AppliedTransform;
                }
                else { return null; }
            }
        }
        public ProfileByVectors HostFaceProfileAnalyzer { get => _hostFaceProfileAnalyzer; set => _hostFaceProfileAnalyzer = value; }
        #endregion
        #region Methods
        public void InitFaceVectorsAndProfile()
        {
            InitFaceVectors();
            InitFaceProfile();
        }
        public void InitFaceProfile()
        {

            // The profile plane passes through the face center with the frame's normal, so
            // _faceVectors must already be set or this line throws on the null frame.
            Plane fP = PlaneUtils.NewPlane(_faceVectors.Normal, _faceI.F.GetFaceCenter());
            // All face edges are passed as curves together with that plane and the frame's vectors
            // for the plane normal; a null result leaves the profile unset and AppliedTransform
            // null.
            _hostFaceProfileAnalyzer = ProfileByVectorsAnalyzer.GetProfileByVectors(_faceI.EdgesAll.GetEdgesAsCurves(), fP, _faceVectors.GetPV(fP.Normal), true);
            if (_hostFaceProfileAnalyzer != null)
            {
                // Curve direction is normalized to run right and up before any link transform is
                // applied.
                _hostFaceProfileAnalyzer.MakeCurvesGoToRightAndTop();
                // For faces from a linked model, the link transform is applied to the profile and
                // the plane is rebuilt from the transformed face center, so the plane matches the
                // moved curves.
                if (_faceI.TLinked != null && _faceI.TLinked != Transform.Identity)
                {
                    _faceVectors.GetTransformTo(_faceI.TLinked);
                    _hostFaceProfileAnalyzer.ApplyTransform(_faceI.TLinked);
                    _hostFaceProfileAnalyzer.P = PlaneUtils.NewPlane(_faceVectors.Normal, _faceI.F.GetFaceCenter(_faceI.TLinked));
                }
            }
        }
        public void InitFaceVectors()
        {
            XYZ xVector = null;
            XYZ yVector = null;
            // Exact type check, so only Floor itself qualifies and subclasses would not. Floors
            // take their frame from their flattest edge, while any other host casts the face to
            // PlanarFace, so the face must be planar there.
            if (ParentHostM.HostElement.GetType() == typeof(Autodesk.Revit.DB.Floor))
            {
                GetVectorsByEdgeWithSmallestAngleToHorizont(_faceI, out xVector, out yVector);
            }
            else
            {
                xVector = (_faceI.F as PlanarFace).XVector;
                yVector = (_faceI.F as PlanarFace).YVector;
            }
            // Only the frame is set here; the profile keeps its old value until InitFaceProfile
            // runs.
            _faceVectors = FrameVectorBase.Create(_faceI.N, xVector, yVector);
        }
        public void InitProfileAndFaceVectorsByFaceSlope(XYZ slopeDirection)
        {
            // A non-vertical normal takes slope and right from the face plane and world Z; a
            // vertical normal with a given slope direction derives right from that direction;
            // anything else falls back to InitFaceVectorsAndProfile.
            if (!_faceI.N.IsVertical())
            {
                XYZ slope;
                XYZ right;
                _faceI.DefineSlopeAndRightDirectionVectorsByFacePlaneAndBasisZ(out slope, out right);
                // Right is passed as the x vector and slope as the y vector before the profile is
                // rebuilt in this frame.
                _faceVectors = FrameVectorBase.Create(_faceI.N, right, slope);
                InitFaceProfile();
            }
            else if (_faceI.N.IsVertical() && slopeDirection != null)
            {
                XYZ right;
                _faceI.DefineRightDirectionVectorByFacePlaneAndSlopeDirection(slopeDirection, out right);
                _faceVectors = FrameVectorBase.Create(_faceI.N, right, slopeDirection);
                InitFaceProfile();
            }
            else
            {
                InitFaceVectorsAndProfile();
            }
        }
        public void InitFaceVectorsByNearestProfileCurveToPoint(XYZ point)
        {
            // Needs a profile already built, because ContourLoop is read from it; a null analyzer
            // throws here.
            Curve nearestCurve = CurveUtils.GetNearestCurveToPoint(point, _hostFaceProfileAnalyzer.ContourLoop);
            // Only a straight nearest edge is used; for an arc or no edge the current frame and
            // profile stay as they are.
            if (nearestCurve != null && nearestCurve is Line)
            {
                XYZ xVector = nearestCurve.GetVectorOfCurveByToPositiveDirection();
                // The point is dropped perpendicularly onto the edge's unbounded line, and y
                // normally points from that foot to the point, so y runs from the edge into the
                // face.
                XYZ nearestPointOnLine = ProjectionUtils.GetPointProjectedWith90Deg(LineUtils.MakeLineUnbound(nearestCurve as Line), point);
                XYZ yVector = null;
                #region Projection to the curve was not successful
                //Проекция на кривую не получилась, в этом случае попробуем найти любую другую кривую при проекции на которую не 90 градусов получится
                if (DoubleUtilities.IsDoublesEqual(PointUtils.GetDistance(nearestPointOnLine, point, 0), 0))
                {
                    // When the point lies on the edge line, the foot-to-point vector is zero. A
                    // plane perpendicular to the edge through the foot is cut with each other
                    // contour line, and the first cut point whose connecting segment lies inside
                    // the face gives y as the vector from the point to it.
                    Line nearestLine = nearestCurve as Line;
                    Plane newPlaneToIntersectByTop = PlaneUtils.NewPlane(nearestLine.Direction, nearestPointOnLine);
                    foreach (Line curve in _hostFaceProfileAnalyzer.ContourLoop)
                    {
                        if (!LineUtils.AreLinesEqual(curve, nearestLine))
                        {
                            XYZ intersectionPoint = IntersectionUtils.LinePlaneIntersectionRealNotProjection(newPlaneToIntersectByTop, curve);
                            if (intersectionPoint != null)
                            {
                                Line connectingLine = LineUtils.NewLineBound(nearestPointOnLine, intersectionPoint);
                                if (_faceI.F.Intersect(connectingLine) == SetComparisonResult.Subset)
                                {
                                    yVector = VectorUtils.GetVector(point, intersectionPoint);
                                    break;
                                }
                            }
                        }
                    }
                }
                #endregion
                else
                {
                    yVector = VectorUtils.GetVector(nearestPointOnLine, point);
                }
                // If no such cut point is found, yVector stays null and nothing changes; otherwise
                // the frame is replaced and the profile rebuilt in it.
                if (xVector != null && yVector != null)
                {
                    _faceVectors = FrameVectorBase.Create(_faceI.N, xVector, yVector);
                    InitFaceProfile();
                }
            }
        }
        private void GetVectorsByEdgeWithSmallestAngleToHorizont(FaceInfo faceInfo, out XYZ xVector, out XYZ yVector)
        {
            var faceCurves = faceInfo.F.GetEdgesAsCurves().ToList();
            Line flattestEdgeLine = GetEdgeLineWithSmallestAngleToHorizont(faceCurves);
            xVector = flattestEdgeLine.Direction;
            // faceInfo.P is the face plane, so y lies in it, perpendicular to the flattest edge.
            yVector = GetPerpendicularVectorToFaceEdgeLine(faceInfo.P, flattestEdgeLine);
        }
        /// <summary>
        /// Each curve is replaced by the straight chord between its endpoints, so an arc is judged
        /// by its chord. The comparison is strict, so on a tie the first edge wins; an empty list
        /// returns null, and the caller then fails on Direction.
        /// </summary>
        private Line GetEdgeLineWithSmallestAngleToHorizont(List<Curve> faceCurves)
        {
            Line smallestAngleLine = null;
            double smallestAngleValue = double.MinValue;
            foreach (Curve curve in faceCurves)
            {
                Line edgeOfFaceLine = LineUtils.NewLineBound(CurveUtils.GetEndPoint(curve, 0), CurveUtils.GetEndPoint(curve, 1));
                double angle = edgeOfFaceLine.GetAngleWithHorizontalPlain();
                if (smallestAngleLine == null)
                {
                    smallestAngleLine = edgeOfFaceLine;
                    smallestAngleValue = angle;
                }
                else
                {
                    if (smallestAngleValue > angle)
                    {
                        smallestAngleValue = angle;
                        smallestAngleLine = edgeOfFaceLine;
                    }
                }
            }
            return smallestAngleLine;
        }
        private XYZ GetPerpendicularVectorToFaceEdgeLine(Plane facePlane, Line edgeLine)
        {
            XYZ res = null;
            // Example: normal (0,-0.6,0.8) crossed with edge (-1,0,0) gives (0,-0.8,-0.6), whose Z
            // is negative, so it is flipped to (0,0.8,0.6); y then points uphill whatever the edge
            // direction.
            XYZ result = facePlane.Normal.CrossProduct(edgeLine.Direction);
            if (result.Z < 0)
            {
                res = result.Negate();
            }
            else
            {
                res = result;
            }
            return res;
        }
        public void AnalyzeOpenings(List<HostOpening> hostOpenings)
        {
            try
            {
                if (!CollectionUtils.IsNullOrEmptyIList(hostOpenings) || !CollectionUtils.IsNullOrEmptyIList(_hostFaceProfileAnalyzer?.ClosedLoopsOfFace))
                {
                    if (_hostFaceProfileAnalyzer != null && !CollectionUtils.IsNullOrEmptyIList(_hostFaceProfileAnalyzer?.ClosedLoopsOfFace))
                    {
                        // Each closed loop of the profile yields one opening; Item2 serves as the
                        // polygon for hit testing and Item1.Profile supplies the curves.
                        foreach (var closedLoop in _hostFaceProfileAnalyzer.ClosedLoopsOfFace)
                        {
                            HostOpening hostOpening = null;
                            if (!CollectionUtils.IsNullOrEmptyIList(hostOpenings))
                            {
                                foreach (var opening in hostOpenings)
                                {
                                    try
                                    {
                                        // A host opening matches a loop when the line through its
                                        // outline's middle point along its Orientation hits the
                                        // profile plane inside the loop polygon. The first match
                                        // wins, and an exception from one opening only skips that
                                        // opening.
                                        XYZ intersection = IntersectionUtils.CurvePlaneIntersection(LineUtils.NewLineUnbound(opening.GetMiddlePointOfOutline(), opening.Orientation), _hostFaceProfileAnalyzer.P, true);

                                        if (intersection != null && closedLoop.Item2.IsPointInPolygon(intersection, true, true))
                                        {
                                            // The match is copied, keeps the source opening's
                                            // transform, and takes this loop's curves as its
                                            // profile.
                                            hostOpening = new HostOpening(opening);
                                            hostOpening.AppliedTransform = opening.AppliedTransform;
                                            hostOpening.ProfileCurves = closedLoop.Item1.Profile;
                                            break;
                                        }
                                    }
                                    catch
                                    { }
                                }
                            }
                            if (hostOpening == null)
                            {
                                // A loop with no matching host opening becomes a System-category
                                // opening with the face normal and this face's own transform.
                                hostOpening = new HostOpening(FaceVectors.Normal, closedLoop.Item1.Profile, OpeningCategory.System);
                                hostOpening.AppliedTransform = AppliedTransform;
                            }
                            if (hostOpening != null)
                            {
                                Openings.Add(hostOpening);
                            }
                        }
                    }
                }
            }
            catch
            { }
        }
        public void SetFaceVectors()
        {
            // Writes this frame back onto the shared FaceInfo, so later readers of FaceI see the
            // same vectors.
            _faceI.FaceVectors = _faceVectors;
        }
        #endregion
    }
}
