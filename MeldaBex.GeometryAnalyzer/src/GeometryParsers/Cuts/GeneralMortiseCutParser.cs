/*
 * Recognizes a mortise with rounded ends that opens into the top, bottom, front or back face of a
 * beam, and measures it. Calculate classifies the opening from its faces, sends plain mortises to
 * CalculateMortise and sends radius mortises to GeneralMortiseRadiusCutParser; any other type,
 * side or exception yields an empty list. CalculateMortise takes the centre of the closed edge
 * loop on the main face as the insertion point and probes for depth along the plane normal. It
 * builds a MortiseCut only when exactly two cylindrical faces of equal radius bound the ends.
 */
using MeldaBex.Geometry;
using MeldaBex.GeometryAnalyzer.Enums;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts.CutTypes;
using MeldaBex.GeometryAnalyzer.Models;
using MeldaBex.Utilities;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts
{
    public class GeneralMortiseCutParser : ICutParser
    {
        public List<ICut> Calculate(IParsedBeam BeamData, CutInfo cut)
        {
            try
            {
                // Left and Right are not handled here, so cuts on those sides return an empty
                // list.
                if (cut.Position == CutPosition.Bottom || cut.Position == CutPosition.Top || cut.Position == CutPosition.Back || cut.Position == CutPosition.Front)
                {
                    Document doc = BeamData.Beam.Document;

                    // This classification decides which parser measures the cut; other types fall
                    // through to the empty result.
                    CutType cutType = CutInfo.DefinePosibleOpeningCutTypeByFaces(cut);

                    if (cutType == CutType.Mortise)
                    {
                        return CalculateMortise(BeamData, cut);
                    }
                    else if (cutType == CutType.MortiseRadius)
                    {
                        GeneralMortiseRadiusCutParser cutParser_Radius = new GeneralMortiseRadiusCutParser();
                        return cutParser_Radius.Calculate(BeamData, cut);
                    }

                }
            }
            catch
            {
            }
            // Exceptions from any geometry call are swallowed, so a failure looks the same as an
            // unrecognized cut.
            return new List<ICut>();
        }

        

        /// <summary>
        /// Because it is public and can be called directly, it repeats the side and type checks of
        /// Calculate before measuring.
        /// </summary>
        public List<ICut> CalculateMortise(IParsedBeam beamM, CutInfo cut)
        {
            try
            {
                if (cut.Position == CutPosition.Bottom || cut.Position == CutPosition.Top || cut.Position == CutPosition.Back || cut.Position == CutPosition.Front)
                {
                    Document doc = beamM.Beam.Document;

                    CutType cutType = CutInfo.DefinePosibleOpeningCutTypeByFaces(cut);
                    if (cutType == CutType.Mortise)
                    {
                        // The edges of the cut faces that lie on the main face outline the
                        // opening, and their points later give its centre.
                        List<Edge> edges = FaceInfo.ExtractEagesOnFace(cut.MainFace, cut.CutFaces);
                        Plane cutPositionPlane = beamM.BP.GetBoundingPlaneByPosition(cut.Position);
                        // The mortise walls must stand perpendicular to the face the cut enters;
                        // otherwise no mortise is produced.
                        if (CutParsingHelperUtils.CheckIfFacesOfEdgesArePerpendicularToPositionPlane(edges, cut.CutFaces, cutPositionPlane))
                        {
                            Plane leftSidePlane = null;
                            Plane rightSidePlane = null;
                            // Both side planes must be found; the right one later serves as the
                            // reference for DistanceFromReferenceSide.
                            beamM.BP.FindLeftRightSidePlanesForCutPossition(cutPositionPlane, ref leftSidePlane, ref rightSidePlane);

                            if (leftSidePlane != null && rightSidePlane != null && !edges.GetEdgesAsCurves().IsNullOrEmptyIList())
                            {
                                CutPosition oppositePosition = CutPosition.None;
                                // The opposite bounding plane gives a fallback depth, as for an
                                // opening that runs right through the beam.
                                Plane oppositePlane = CutParsingHelperUtils.GetOpositePlane(beamM, cut.Position, ref oppositePosition);
                                if (oppositePlane != null)
                                {
                                    #region Get Points for opening calc

                                    XYZ p0 = null;
                                    // Only an opening whose edges close a loop on the main face
                                    // gets a centre; an open outline leaves p0 null, and no cut is
                                    // produced.
                                    if (FaceInfo.IsClosedLoopOnMainFace(cut.MainFace, cut.CutFaces))
                                    {
                                        p0 = edges.GetPoints().GetMeanPoint();
                                    }
                                    
                                    #endregion

                                    if (p0 != null)
                                    {
                                        XYZ rightSideProjection = ProjectionUtils.PointProjectionOnPlane(rightSidePlane, p0);

                                        if (rightSideProjection != null)
                                        {
                                            Line location_Line =  LineUtils.MakeLineUnbound(beamM.LC_by_Solids as Line);

                                            p0 = ProjectionUtils.PointProjectionOnPlane(cutPositionPlane, p0);
                                        

                                            // A long probe line runs from the centre against the
                                            // plane normal and is used to find where the mortise
                                            // floor is hit.
                                            XYZ depthLineEnd = p0 + (cutPositionPlane.Normal.Negate() * 1000);
                                            Line cutDepthLine = LineUtils.NewLine(p0, depthLineEnd,true);

                                            // The default depth is the distance to the opposite
                                            // plane, and it is kept when no cut face gives a
                                            // single hit.
                                            XYZ pDepth = ProjectionUtils.PointProjectionOnPlane(oppositePlane, p0);
                                            double depth = p0.DistanceTo(pDepth);


                                            // The first cut face that the probe crosses exactly
                                            // once sets the depth and depth point. Faces with no
                                            // hit, several hits or a throwing intersection are
                                            // skipped.
                                            foreach (FaceInfo face in cut.CutFaces)
                                            {
                                                try
                                                {
                                                    List<XYZ> intPoints = IntersectionUtils.FindIntersectionMethod(cutDepthLine, face.F);

                                                    if (!intPoints.IsNullOrEmptyIList() && intPoints.Count == 1)
                                                    {
                                                        pDepth = intPoints[0];
                                                        depth = p0.DistanceTo(intPoints[0]);
                                                        break;
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                            }

                                            // The rounded ends appear as cylindrical faces, and
                                            // exactly two are required.
                                            List<CylindricalFace> cylindricalFaces = cut.CutFaces.Where(x => x.F is CylindricalFace).Select(x => x.F as CylindricalFace).ToList();

                                            if (!cylindricalFaces.IsNullOrEmptyIList() && cylindricalFaces.Count == 2)
                                            {
                                                CylindricalFace cFace_01 = cylindricalFaces[0];
                                                CylindricalFace cFace_02 = cylindricalFaces[1];

                                                // get_Radius(0) returns a vector whose length is the
                                                // radius, so the distance from p0 to p0 plus that
                                                // vector equals the radius; a vector of length 0.05
                                                // gives 0.05 wherever p0 lies.
                                                XYZ cFace_01_radOrigin = cFace_01.get_Radius(0);
                                                XYZ cFace_02_radOrigin = cFace_02.get_Radius(0);

                                                double p0_cFace_01_dist = p0.DistanceTo(p0 + cFace_01_radOrigin);
                                                double p0_cFace_02_dist = p0.DistanceTo(p0 + cFace_02_radOrigin);

                                                // Ends of unequal radius are rejected, since one
                                                // CornerRadius and a width of twice that value must
                                                // fit both ends; a radius of 0.05 gives a CutWidth
                                                // of 0.1.
                                                if (DoubleUtilities.IsDoublesEqual(p0_cFace_01_dist, p0_cFace_02_dist))
                                                {
                                                    MortiseCut mortise = new MortiseCut(cut);
                                                    mortise.Type = cutType;
                                                    mortise.InsertionPoint = p0;
                                                    mortise.DistanceFromStart = CutParsingHelperUtils.DistanceFromStart(p0, beamM.BP.StartPlaneForDistance);
                                                    mortise.CutPositionPlane = cutPositionPlane;
                                                    mortise.LeftSidePlane = leftSidePlane;
                                                    mortise.RightSidePlane = rightSidePlane;
                                                    // This is the distance from the centre to its
                                                    // projection on the right side plane, i.e. its
                                                    // perpendicular offset from that side.
                                                    mortise.DistanceFromReferenceSide = p0.DistanceTo(rightSideProjection);
                                                    mortise.CutDepth = depth;
                                                    mortise.InsertionPoint = p0;
                                                    mortise.DepthPoint = pDepth;
                                                    mortise.CornerRadius = p0_cFace_01_dist;
                                                    mortise.CutWidth = p0_cFace_01_dist * 2;


                                                    // The cylinder origins, projected onto the bounding
                                                    // plane, mark the centres of the two rounded ends.
                                                    XYZ opCenter_cFace_01 = ProjectionUtils.PointProjectionOnPlane(cutPositionPlane,  cFace_01.GetNotTransformedOrigin());
                                                    XYZ opCenter_cFace_02 = ProjectionUtils.PointProjectionOnPlane(cutPositionPlane, cFace_02.GetNotTransformedOrigin());

                                                    List<XYZ> points = new List<XYZ> { opCenter_cFace_01, opCenter_cFace_02 };
                                                    // Sorting by the left side normal and then by the
                                                    // beam's right normal decides which centre starts
                                                    // the length curve.
                                                    points = points.SortPointsByMultipleDirections(leftSidePlane.Normal, beamM.BP.Right.Normal);

                                                    mortise.LengthCurve = LineUtils.NewLineBound(points[0], points[1]);
                                                    // The curve is lengthened by the radius at each end
                                                    // so that it spans the whole opening: centres 0.3
                                                    // apart with a radius of 0.05 give a CutLenght of
                                                    // 0.4.
                                                    mortise.LengthCurve = mortise.LengthCurve.LenthenCurve(p0_cFace_01_dist, p0_cFace_01_dist);
                                                    mortise.CutLenght = mortise.LengthCurve.ApproximateLength;

                                                    // Turning the length curve a quarter turn about the
                                                    // plane normal through p0 gives the direction across
                                                    // the mortise.
                                                    Transform rotationTr = Transform.CreateRotationAtPoint(cutPositionPlane.Normal, Constants.HALF_PI, p0);
                                                    XYZ vectorOfCurve = rotationTr.GetLineTransformed(mortise.LengthCurve.Clone() as Line).GetVectorOfCurve();

                                                    // WidthCurve runs one radius to each side of p0
                                                    // along that direction, so its length equals
                                                    // CutWidth.
                                                    mortise.WidthCurve = LineUtils.NewLineBound(p0 + vectorOfCurve * p0_cFace_01_dist, p0 + vectorOfCurve.Negate() * p0_cFace_01_dist);


                                                    return new List<ICut> { mortise };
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
            catch
            {
            }
            return new List<ICut>();
        }

    }
}
