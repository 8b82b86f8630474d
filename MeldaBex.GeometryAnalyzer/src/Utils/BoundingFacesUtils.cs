/*
 * Picks the faces of an element that bound it at the end marked by the side plane among its
 * bounding planes. Three sources are tried in order: non-cylindrical faces that face the side
 * direction and lie on the side plane, then faces accepted by CutInfo.IsCutFaceIsEndCut whose
 * center is no farther from the side plane than from the opposite one, and, only if both give
 * nothing, a geometric fallback. Any exception is swallowed and the faces found up to that point
 * are returned.
 */
using MeldaBex.Geometry;
using MeldaBex.GeometryAnalyzer.Analyzers;
using MeldaBex.GeometryAnalyzer.DataClasses;
using MeldaBex.GeometryAnalyzer.Models;
using MeldaBex.GeometryAnalyzer.ValueObjects;
using MeldaBex.Utilities;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace MeldaBex.GeometryAnalyzer.Utils
{
    public static class BoundingFacesUtils
    {
        public static List<FaceInfo> ExtractStartEndBoundingFaces(Plane side, BoundingPlanes bp, List<FaceInfo> facesToProceed)
        {
            List<FaceInfo> boundingFaces = new List<FaceInfo>();
            try
            {
                Plane mainPlane = bp.Left;
                List<FaceInfo> facesForProceed =
                    facesToProceed.FindAll(x => !(x.F is CylindricalFace));
                // Holds every bounding plane whose normal differs from the side normal at
                // tolerance 0.0001, so the opposite plane stays in this list.
                List<Plane> remainingSidePlanes = bp.AllPlanes.FindAll(x =>
                    !PointUtils.IsTwoPointsEqualByDoubleComparison(side.Normal, x.Normal, 0.0001));
                List<FaceInfo> boundingFacesByDirection =
                    FaceInfo.FindFacesByDirection(side.Normal, null, facesForProceed);
                if (!CollectionUtils.IsNullOrEmptyIList(boundingFacesByDirection))
                {
                    boundingFaces = boundingFacesByDirection.FindAll(f
                        => PlaneUtils.IsFaceOnPlane(f.F, side, false, PlaneUtils.TRESHOLD));
                }

                // Faces already taken are removed by GUID so that the next stage cannot add them a
                // second time.
                facesForProceed.RemoveAll(x => boundingFaces.Any(bf => bf.GUID == x.GUID));
                foreach (FaceInfo candidateFace in facesForProceed)
                {
                    // The full input list, cylindrical faces included, is passed to the check as
                    // context.
                    if (CutInfo.IsCutFaceIsEndCut(candidateFace, bp, facesToProceed))
                    {
                        XYZ fcCenter = FaceUtils.GetFaceCenter(candidateFace.F);
                        XYZ projSide = ProjectionUtils.PointProjectionOnPlane(side, fcCenter);
                        XYZ projRemainder = ProjectionUtils.PointProjectionOnPlane(bp.FindPlaneByNormal(side.Normal.Negate()), fcCenter);
                        double sideToCPoint = projSide.DistanceTo(fcCenter);
                        double remainderToCPoint = projRemainder.DistanceTo(fcCenter);
                        // Ties go to this side: a center 2 from the side plane and 2 from the
                        // opposite plane is kept.
                        if (sideToCPoint < remainderToCPoint || DoubleUtilities.IsDoublesEqual(sideToCPoint, remainderToCPoint))
                        {
                            boundingFaces.Add(candidateFace);
                        }
                    }
                }
                facesForProceed.RemoveAll(x => boundingFaces.Any(bf => bf.GUID == x.GUID));

                if (CollectionUtils.IsNullOrEmptyIList(boundingFaces))
                {
                    // Fallback: keep faces whose normal changes when taken onto the Left plane.
                    boundingFaces = facesForProceed.FindAll(x => !FaceUtils.GetNormal(x.F, Transform.Identity, true).GetVectorOnPlane(mainPlane).IsAlmostEqualTo(FaceUtils.GetNormal(x.F, Transform.Identity, true)));
                    // Faces lying on any other bounding plane, the opposite one included, are
                    // dropped.
                    boundingFaces.RemoveAll(x => remainingSidePlanes.Any(p => PlaneUtils.IsFaceOnPlane(x.F, p, false, PlaneUtils.TRESHOLD)));
                    // Also dropped are faces whose normal ray from the center, 1,000,000 units
                    // long, does not reach the side plane.
                    boundingFaces.RemoveAll(x =>
                    IntersectionUtils.CurvePlaneIntersection(LineUtils.NewLineBound
                    (FaceUtils.GetFaceCenter(x.F, Transform.Identity), FaceUtils.GetFaceCenter(x.F, Transform.Identity) + FaceUtils.GetNormal(x.F, Transform.Identity, true) * 1000000), side, false) == null);
                }
            }
            catch
            {

            }
            return boundingFaces;
        }
    }
}
