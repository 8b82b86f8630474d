/*
 * Measures a housing cut for Hundegger output. As in the BTL variant, the touched beam sides are
 * reduced to one cut side and another side that is not Left or Right. The side-pair mapping
 * differs, though, the angle is a quarter turn, and CutWidth and CrossMeas1 are the same distance
 * to the other side's plane. The insertion point is the mean of the cut-face points projected
 * perpendicularly onto the beam's location line, so it lies on that line. Failed checks or
 * exceptions return an empty list.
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
    public class HousingCutParserHundegger : ICutParser
    {
        public List<ICut> Calculate(IParsedBeam BeamData, CutInfo cut)
        {
            try
            {
                List<CutPosition> cutSides = cut.HostSolidData.BF.FindCutPositions(cut.CutFaces);
                CutPosition cutSide = DefineHousingCutPosition(cutSides);

                if (cutSide != CutPosition.None)
                {
                    List<XYZ> pointsOnOtherFace = FaceInfo.CollectAllCutFacesPoints(cut.CutFaces);

                    if (!pointsOnOtherFace.IsNullOrEmptyIList())
                    {
                        Plane mPlane = BeamData.BP.GetBoundingPlaneByPosition(cutSide);
                        // The other side excludes the chosen side as well as Left and Right, and
                        // both planes must resolve before anything is measured.
                        Plane oPlane = BeamData.BP.GetBoundingPlaneByPosition(cutSides.Find(x => x != cutSide && x != CutPosition.Left && x != CutPosition.Right));
                    
                        if (mPlane != null && oPlane != null)
                        {
                            MachineOperation housing = new MachineOperation(cut);

                            housing.CutSidePosition = cutSide;
                            housing.Type = CutType.Housing;
                            // The angle is fixed at a quarter turn here, whereas the BTL housing
                            // parser uses zero.
                            housing.Angle = Constants.HALF_PI;
                            housing.Bevel = 0;

                            XYZ p0 = null;
                        
                            housing.Depth = CutParsingHelperUtils.CalculateDepth(housing.CutFaces, mPlane , ref p0);
                            housing.CutLenght = CutParsingHelperUtils.CalculateCutLenghtByLocationLine(BeamData, housing);
                            housing.CrossMeas1 = CutParsingHelperUtils.CalculateDepth(housing.CutFaces, oPlane, ref p0);
                            housing.CutWidth = housing.CrossMeas1;


                            // The line is made unbound so that points beyond the curve's ends
                            // still have a perpendicular foot on it.
                            Line locationLine = LineUtils.MakeLineUnbound(BeamData.LC_by_Solids as Line);

                            List<XYZ> projectedPoints = new List<XYZ>();
                            foreach (XYZ point in pointsOnOtherFace)
                            {

                                XYZ projectedPointWith90Deg = ProjectionUtils.GetPointProjectedWith90Deg(locationLine, point);

                                if (projectedPointWith90Deg != null)
                                {
                                    // Near-equal projections are kept only once, so repeated feet
                                    // do not weight the mean: feet at 1.0, 1.0 and 1.4 along the
                                    // line give a mean at 1.2, not about 1.13.
                                    if (!projectedPoints.Any(x => x.IsAlmostEqualTo(projectedPointWith90Deg)))
                                    {
                                        projectedPoints.Add(projectedPointWith90Deg);

                                    }
                                }
                            }

                            if (!projectedPoints.IsNullOrEmptyIList())
                            {
                                XYZ pMiddlePoint = projectedPoints.GetMeanPoint();

                                housing.InsertionPoint = pMiddlePoint;
                                housing.DistanceFromStart = CutParsingHelperUtils.DistanceFromStart(pMiddlePoint, BeamData.BP.StartPlaneForDistance);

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
        /// Maps the touched sides to a cut side. Front with Bottom gives Front, Front with Top
        /// gives Top, Back with Bottom gives Bottom and Back with Top gives Back. Single sides fall
        /// back to Front, Top, Bottom, Back in that order, and Left or Right alone give None.
        /// </summary>
        private CutPosition DefineHousingCutPosition(List<CutPosition> cutSides)
        {
        
            if (cutSides.Contains(CutPosition.Front) && cutSides.Contains(CutPosition.Bottom))
            {
                return CutPosition.Front;
            }
            else if (cutSides.Contains(CutPosition.Front) && cutSides.Contains(CutPosition.Top))
            {
                return CutPosition.Top;
            }
            else if (cutSides.Contains(CutPosition.Back) && cutSides.Contains(CutPosition.Bottom))
            {
                return CutPosition.Bottom;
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
