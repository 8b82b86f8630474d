/*
 * Measures a housing cut for BTL output. The beam sides touched by the cut faces are reduced to
 * one cut side; its bounding plane gives the depth, and the cut face parallel to it gives the
 * cross measure. Another touched side that is not Left or Right gives the width. The insertion
 * point is the first cut-face point after ordering along the beam's location direction, angle and
 * bevel are zero, and any failed check or exception returns an empty list.
 */
using MeldaBex.Geometry;
using MeldaBex.Geometry.Comparers;
using MeldaBex.GeometryAnalyzer.Enums;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts.CutTypes;
using MeldaBex.GeometryAnalyzer.Models;
using MeldaBex.Utilities;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts
{
    public class HousingCutParserBTL : ICutParser
    {
        public List<ICut> Calculate(IParsedBeam BeamData, CutInfo cut)
        {
            try
            {
                List<CutPosition> cutSides = cut.HostSolidData.BF.FindCutPositions(cut.CutFaces);
                // None comes back when only Left or Right are touched, and parsing then ends with
                // an empty result.
                CutPosition cutSide = DefineHousingCutPosition(cutSides);

                if (cutSide != CutPosition.None)
                {
                    List<XYZ> pointsOnOtherFace = FaceInfo.CollectAllCutFacesPoints(cut.CutFaces);                    
                    if (!pointsOnOtherFace.IsNullOrEmptyIList())
                    {
                        Plane mainPlane = BeamData.BP.GetBoundingPlaneByPosition(cutSide);
                        // The housing floor is the cut face whose normal matches the normal of the
                        // chosen side plane.
                        FaceInfo otherFace = cut.CutFaces.Find(x => x.N.IsAlmostEqualTo(mainPlane.Normal));

                        if (otherFace != null && !otherFace.F.GetPointsOfFaceEadges().IsNullOrEmptyIList())
                        {
                            Plane crossMeas2Plane = null;
                            // This is the side plane from which the centre of the housing floor is
                            // measured for CrossMeas1.
                            Plane reference_LeftRightSidePlane = CutParsingHelperUtils.GetPlaneForOpeningCenterDistanceFromSide(BeamData, cut.Position, ref crossMeas2Plane);
                            if (reference_LeftRightSidePlane != null)
                            {
                                // The width is measured to a touched side that is neither the cut
                                // side nor Left or Right.
                                Plane otherPlane = BeamData.BP.GetBoundingPlaneByPosition(cutSides.Find(x => x != cutSide && x != CutPosition.Left && x != CutPosition.Right));

                                MachineOperation housing = new MachineOperation(cut);
                                housing.CutSidePosition = cutSide;
                                housing.Type = CutType.Housing;
                                housing.Angle = 0;
                                housing.Bevel = 0;

                                XYZ p0 = null;
                                // Only the returned distance is used; the point from the ref
                                // parameter is discarded and reset before the next call.
                                housing.Depth = CutParsingHelperUtils.CalculateDepth(cut.CutFaces, mainPlane, ref p0);

                                housing.CutLenght = CutParsingHelperUtils.CalculateCutLenghtByLocationLine(BeamData, housing);

                                p0 = null;
                                housing.CutWidth = CutParsingHelperUtils.CalculateDepth(cut.CutFaces, otherPlane,ref p0);

                                XYZ_ByDirectionComparer comparer = new XYZ_ByDirectionComparer(BeamData.LoctionLineDirection());
                                // Points are ordered with a comparer built on the location line
                                // direction, and the first point after sorting becomes the
                                // insertion point.
                                pointsOnOtherFace.Sort(comparer);

                                XYZ insPoint = pointsOnOtherFace.First();
                                housing.InsertionPoint = insPoint;
                                housing.DistanceFromStart = CutParsingHelperUtils.DistanceFromStart(insPoint, BeamData.BP.StartPlaneForDistance);

                                XYZ otherPlaneFaceCenter = otherFace.F.GetFaceCenter();

                                XYZ projectedCenter = ProjectionUtils.PointProjectionOnPlane(reference_LeftRightSidePlane, otherPlaneFaceCenter);

                                // This is the distance between the floor centre and its projection
                                // on the reference plane, i.e. its perpendicular offset from that
                                // side.
                                housing.CrossMeas1 = projectedCenter.DistanceTo(otherPlaneFaceCenter);

                                return new List<ICut> { housing };
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return new List<ICut>();
        }

        /// <summary>
        /// Picks the cut side. Front, and after it Back, wins when paired with Top or Bottom;
        /// otherwise the order is Front, Top, Bottom, Back. So {Back, Top} gives Back, {Top, Left}
        /// gives Top and {Left, Right} gives None.
        /// </summary>
        private CutPosition DefineHousingCutPosition(List<CutPosition> cutSides)
        {
            if(cutSides.Contains(CutPosition.Front) && cutSides.Contains(CutPosition.Bottom))
            {
                return CutPosition.Front;                
            }
            else if (cutSides.Contains(CutPosition.Front) && cutSides.Contains(CutPosition.Top))
            {
                return CutPosition.Front;
            }
            else if (cutSides.Contains(CutPosition.Back) && cutSides.Contains(CutPosition.Bottom))
            {
                return CutPosition.Back;
            }
            else if (cutSides.Contains(CutPosition.Back) && cutSides.Contains(CutPosition.Top))
            {
                return CutPosition.Back;
            }
            else if (cutSides.Contains(CutPosition.Front))
            {
                return CutPosition.Front;
            }
            else if (cutSides.Contains(CutPosition.Top))
            {
                return CutPosition.Top;
            }
            else if (cutSides.Contains(CutPosition.Bottom))
            {
                return CutPosition.Bottom;
            }
            else if (cutSides.Contains(CutPosition.Back))
            {
                return CutPosition.Back;
            }

            return CutPosition.None;
        }        
    }
}
