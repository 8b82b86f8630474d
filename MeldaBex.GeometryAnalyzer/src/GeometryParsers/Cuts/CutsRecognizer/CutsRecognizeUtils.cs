/*
 * Static yes/no predicates that check whether a cut found on a parsed beam could be a given
 * woodworking cut type, such as a V end cut, bird mouth, housing, lap, mortise or round,
 * rectangular and profile opening. Each predicate looks at how many faces the cut has and their
 * surface kinds (planar or cylindrical), the cut position, whether the faces close a loop on the
 * main face, and whether the cut goes through. Some predicates also cast long lines from face
 * centres against the beam's bounding planes and faces. The predicates only screen candidates.
 * They do not change the cut, except that IsPossibleBirdMouthOnEdge rewrites cut.Position when it
 * succeeds.
 */
using Autodesk.Revit.DB;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using MeldaBex.GeometryAnalyzer.Enums;
using MeldaBex.GeometryAnalyzer.Models;
using MeldaBex.GeometryAnalyzer.ValueObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using MeldaBex.Geometry;
using MeldaBex.Revit.UnitUtilities;
using MeldaBex.Utilities;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.Cuts.CutsRecognizer
{
	public static class CutsRecognizeUtils
	{

		#region Crazy
		/// <summary>
		/// True when HipValleyOneSideBirdMouthCutHundegger can build initial info for this cut; any
		/// exception it throws is swallowed and counts as false.
		/// </summary>
		public static bool IsPossibleOneSidedBirdMouthHipValleyCut(IParsedBeam beam, CutInfo cut)
		{
			try
			{
				return HipValleyOneSideBirdMouthCutHundegger.CalculateInitialInfo(beam, cut) != null;
			}
			catch
			{
			}
			return false;
		}

		/// <summary>
		/// Orders the vector pair with GetAndDefineLeftRightVectors and swaps the two faces
		/// whenever the vectors were swapped, so each face stays paired with its vector. If either
		/// vector is null, nothing is swapped and the result is false.
		/// </summary>
		public static bool GetAndDefineLeftRightSides(XYZ vectorBy, XYZ angleOnNormal, ref FaceInfo fiL, ref FaceInfo fiR, ref XYZ vL, ref XYZ vR)
		{
			bool switchVectorsSides_Supplement = false;

			if (vL is not null && vR is not null)
			{
				switchVectorsSides_Supplement = GetAndDefineLeftRightVectors(vectorBy, angleOnNormal, ref vL, ref vR);

				if (switchVectorsSides_Supplement)
				{
					FaceInfo tempF = fiL;
					fiL = fiR;
					fiR = tempF;
				}
			}

			return switchVectorsSides_Supplement;
		}

		/// <summary>
		/// Puts vL and vR into a fixed left/right order relative to vectorBy on the plane with
		/// normal angleOnNormal, and returns true if they were swapped.
		/// </summary>
		public static bool GetAndDefineLeftRightVectors(XYZ vectorBy, XYZ angleOnNormal, ref XYZ vL, ref XYZ vR)
		{
			bool switchVectorsSides_Supplement = false;

			if (vL is not null && vR is not null)
			{
				// Both vectors on the non-left side: swap when vR's angle is smaller, so vL ends
				// with the smaller angle. For example, with L=0.3 and R=0.2 the vectors swap and
				// vL then holds 0.2.
				if (
						!VectorUtils.isOnTheLeftByPlane(vL, vectorBy, angleOnNormal)
					&& !VectorUtils.isOnTheLeftByPlane(vR, vectorBy, angleOnNormal)
					)
				{
					double angle_L = vL.AngleOnPlaneTo(vectorBy, angleOnNormal);
					double angle_R = vR.AngleOnPlaneTo(vectorBy, angleOnNormal);

					if (angle_R < angle_L)
						switchVectorsSides_Supplement = true;
				}
				else if (VectorUtils.isOnTheLeftByPlane(vL, vectorBy, angleOnNormal) && VectorUtils.isOnTheLeftByPlane(vR, vectorBy, angleOnNormal))
				{
					double angle_L = vL.AngleOnPlaneTo(vectorBy, angleOnNormal);
					double angle_R = vR.AngleOnPlaneTo(vectorBy, angleOnNormal);

					if (angle_R > angle_L)
						switchVectorsSides_Supplement = true;
				}
				else if (!VectorUtils.isOnTheLeftByPlane(vL, vectorBy, angleOnNormal))
					switchVectorsSides_Supplement = true;

				if (switchVectorsSides_Supplement)
				{
					XYZ tempV = vL;
					vL = vR;
					vR = tempV;
				}
			}

			return switchVectorsSides_Supplement;
		}

		/// <summary>
		/// V end cut test: every step must pass before the method returns true.
		/// </summary>
		public static bool IsPossibleVEndCut(IParsedBeam beam, CutInfo cut)
		{
			// Requires exactly two planar faces, because the later steps index faces 0 and 1 and
			// need the straight edge they share.
			if (cut.CutFaces.All(f => f.F is PlanarFace) && cut.CutFaces.Count == 2)
			{
				Edge cutEdge = FaceInfo.GetConnectionEdge(cut.CutFaces[0], cut.CutFaces[1]);

				if (cutEdge != null && cutEdge.AsCurve() is Line)
				{
					// At least one face must not be parallel to any bounding plane, so two faces
					// that both lie flat on the beam's sides are rejected.
					if (!cut.CutFaces.All(x => beam.BP.AllPlanes.Any(p => VectorUtils.IsVectorsEqualAnySide(p.Normal, x.N))))
					{
						// The shared edge, projected onto the left plane, must lie along the
						// bottom and top normals, in either sense.
						Curve cutEdgeProj = ProjectionUtils.CurveProjectionOnPlane(cutEdge.AsCurve(), beam.BP.Left);
						if (cutEdgeProj != null && VectorUtils.IsVectorsEqualAnySide(beam.BP.Bottom.Normal, VectorUtils.GetVectorOfCurve(cutEdgeProj))
							&& VectorUtils.IsVectorsEqualAnySide(beam.BP.Top.Normal, VectorUtils.GetVectorOfCurve(cutEdgeProj)))
						{
							// Every face's normal ray must reach the left plane, or every face's
							// normal ray must reach the right plane.
							if (cut.CutFaces.All(cf => IntersectingPlaneFromFaceCenter(cf, cf.N, beam.BP.Left)) || cut.CutFaces.All(cf => IntersectingPlaneFromFaceCenter(cf, cf.N, beam.BP.Right)))
							{
								XYZ vector = VectorUtils.GetVectorOfCurve(cutEdge.AsCurve());

								// A line through each face centre along the shared edge, in both
								// senses, must not hit any beam face.
								if (!CutParsingHelperUtils.IsUnboundLineFromFaceCenterIntersecting(cut.CutFaces[0], vector, beam.Faces) &&
									!CutParsingHelperUtils.IsUnboundLineFromFaceCenterIntersecting(cut.CutFaces[0], vector.Negate(), beam.Faces) &&
									!CutParsingHelperUtils.IsUnboundLineFromFaceCenterIntersecting(cut.CutFaces[1], vector, beam.Faces) &&
									!CutParsingHelperUtils.IsUnboundLineFromFaceCenterIntersecting(cut.CutFaces[1], vector.Negate(), beam.Faces))
								{
									// Along the beam's location line, each face centre needs at
									// least one free side, and a line through it must reach the
									// left plane.
									XYZ directionBeam = beam.LoctionLineDirection();
									if (NoIntersectionToOneOrOtherSideFromFaceCenter(cut.CutFaces[0], directionBeam, beam.Faces))
									{
										if (NoIntersectionToOneOrOtherSideFromFaceCenter(cut.CutFaces[1], directionBeam, beam.Faces)
											&& IntersectingPlaneToOneOrOtherSideFromFaceCenter(cut.CutFaces[0], directionBeam, beam.BP.Left) && IntersectingPlaneToOneOrOtherSideFromFaceCenter(cut.CutFaces[1], directionBeam, beam.BP.Left))
											return true;
									}
								}
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Same test as the overload above, but it works from bare bounding planes and face lists.
		/// The beam direction is taken from the right plane's normal instead of a location line.
		/// </summary>
		public static bool IsPossibleVEndCut(BoundingPlanes bp, List<FaceInfo> allFaces, List<FaceInfo> cutFaces)
		{
			if (cutFaces.All(f => f.F is PlanarFace) && cutFaces.Count == 2)
			{
				Edge cutEdge = FaceInfo.GetConnectionEdge(cutFaces[0], cutFaces[1]);

				if (cutEdge != null && cutEdge.AsCurve() is Line)
				{
					if (!cutFaces.All(x => bp.AllPlanes.Any(p => VectorUtils.IsVectorsEqualAnySide(p.Normal, x.N))))
					{
						Curve cutEdgeProj = ProjectionUtils.CurveProjectionOnPlane(cutEdge.AsCurve(), bp.Left);
						if (cutEdgeProj != null && VectorUtils.IsVectorsEqualAnySide(bp.Bottom.Normal, VectorUtils.GetVectorOfCurve(cutEdgeProj))
							&& VectorUtils.IsVectorsEqualAnySide(bp.Top.Normal, VectorUtils.GetVectorOfCurve(cutEdgeProj)))
						{
							if (cutFaces.All(cf => IntersectingPlaneFromFaceCenter(cf, cf.N, bp.Left)) || cutFaces.All(cf => IntersectingPlaneFromFaceCenter(cf, cf.N, bp.Right)))
							{
								XYZ vector = VectorUtils.GetVectorOfCurve(cutEdge.AsCurve());

								if (!CutParsingHelperUtils.IsUnboundLineFromFaceCenterIntersecting(cutFaces[0], vector, allFaces) &&
									!CutParsingHelperUtils.IsUnboundLineFromFaceCenterIntersecting(cutFaces[0], vector.Negate(), allFaces) &&
									!CutParsingHelperUtils.IsUnboundLineFromFaceCenterIntersecting(cutFaces[1], vector, allFaces) &&
									!CutParsingHelperUtils.IsUnboundLineFromFaceCenterIntersecting(cutFaces[1], vector.Negate(), allFaces))
								{
									XYZ directionBeam = bp.Right.Normal;
									if (NoIntersectionToOneOrOtherSideFromFaceCenter(cutFaces[0], directionBeam, allFaces))
									{
										if (NoIntersectionToOneOrOtherSideFromFaceCenter(cutFaces[1], directionBeam, allFaces)
											&& IntersectingPlaneToOneOrOtherSideFromFaceCenter(cutFaces[0], directionBeam, bp.Left) && IntersectingPlaneToOneOrOtherSideFromFaceCenter(cutFaces[1], directionBeam, bp.Left))
											return true;
									}
								}
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// True if the long line from the face centre misses every face in at least one of the two
		/// senses of dir.
		/// </summary>
		public static bool NoIntersectionToOneOrOtherSideFromFaceCenter(FaceInfo fi, XYZ dir, List<FaceInfo> faces)
		{
			return !CutParsingHelperUtils.IsLenghtenedLineFromFaceCenterIntersecting(fi, dir, faces)
				|| !CutParsingHelperUtils.IsLenghtenedLineFromFaceCenterIntersecting(fi, dir.Negate(), faces);
		}

		public static bool IntersectingPlaneToOneOrOtherSideFromFaceCenter(FaceInfo fi, XYZ dir, Plane p)
		{
			// Each line reaches 1e6 units from the centre, so in practice it acts as a ray in that
			// direction.
			Line line = LineUtils.NewLine(fi.C, fi.C + dir * 1e6, true);

			Line line2 = LineUtils.NewLine(fi.C, fi.C + dir.Negate() * 1e6, true);

			return IntersectionUtils.CurvePlaneIntersection(line, p, false) != null ||
					IntersectionUtils.CurvePlaneIntersection(line2, p, false) != null;
		}

		/// <summary>
		/// One-sided version: only the ray along dir is tested.
		/// </summary>
		public static bool IntersectingPlaneFromFaceCenter(FaceInfo fi, XYZ dir, Plane p)
		{
			Line line = LineUtils.NewLine(fi.C, fi.C + dir * 1e6, true);
			return IntersectionUtils.CurvePlaneIntersection(line, p, false) != null;
		}

		/// <summary>
		/// A through cut made of exactly four planar faces.
		/// </summary>
		public static bool IsPossibleTwoBirdCuts(IParsedBeam beam, CutInfo cut)
		{
			return cut.CutFaces.All(f => f.F is PlanarFace) && cut.CutFaces.Count == 4
				&& CutInfo.CheckIfCutGoesThrough(cut);
		}

		public static bool IsPossibleSeveralBirdCuts(IParsedBeam beam, CutInfo cut)
		{
			// Any even number of planar faces passes. An empty face list passes the first two
			// tests, so the result then rests on CheckIfCutGoesThrough.
			return cut.CutFaces.All(f => f.F is PlanarFace) && cut.CutFaces.Count % 2 == 0
				&& CutInfo.CheckIfCutGoesThrough(cut);
		}

		/// <summary>
		/// Housing: 3 or 4 planar faces on the top, bottom, back or front, not going through, with
		/// perpendicular connected faces.
		/// </summary>
		public static bool IsPosibleHousingCutTypeByFaces(IParsedBeam beam, CutInfo cut)
		{
			if (cut.CutFaces.All(x => x.F is PlanarFace))
			{
				if (cut.CutFaces.Count == 3 || cut.CutFaces.Count == 4)
				{
					if (cut.Position == CutPosition.Bottom || cut.Position == CutPosition.Top || cut.Position == CutPosition.Back || cut.Position == CutPosition.Front)
					{
						if (!CutInfo.CheckIfCutGoesThrough(cut))
						{
							return FaceInfo.CheckIfConnectedFacesArePerpendicular(cut.CutFaces);
						}
					}
				}
			}
			return false;
		}

		public static bool IsPosibleRoundOpening(IParsedBeam beam, CutInfo cut)
		{
			// True for exactly two faces that are both cylindrical, or for three faces of which
			// exactly two are cylindrical; the third face may be of any kind.
			if (cut.CutFaces.Count != 2 || !cut.CutFaces.All(x => x.F is CylindricalFace))
			{
				if (cut.CutFaces.Count == 3)
					return cut.CutFaces.Count(x => x.F is CylindricalFace) == 2;
				else
					return false;
			}
			return true;
		}

		public static bool IsPosibleRectangularOpening(IParsedBeam beam, CutInfo cut)
		{
			List<Edge> lstEdges = null;
			// The primary rule needs a closed loop on the main face and 4 or 5 planar faces. The
			// loop check runs first in every case.
			bool isOpening = FaceInfo.IsClosedLoopOnMainFace(cut.MainFace, cut.CutFaces, ref lstEdges)
			&& ((cut.CutFaces.Count == 4 && cut.CutFaces.All(x => x.F is PlanarFace)) || (cut.CutFaces.Count == 5 && cut.CutFaces.All(x => x.F is PlanarFace)));

			// Fallback for three-face cuts that are not housings: the cut must go through, and
			// neither side plane next to its position may be among the faces' positions.
			if (!isOpening && cut.CutFaces.Count == 3 && !IsPosibleHousingCutTypeByFaces(beam, cut))
			{
				List<CutPosition> positions = cut.HostSolidData.BF.FindCutPositions(cut.CutFaces);

				CutPosition position = cut.Position;
				// CheckIfCutGoesThrough may change the local position, and the plane lookup uses
				// that value. The final position test still reads cut.Position.
				if (CutInfo.CheckIfCutGoesThrough(cut, positions, ref position, false))
				{
					Plane positionPlane = beam.BP.GetBoundingPlaneByPosition(position);

					Plane leftSidePlane = null;
					Plane rightSidePlane = null;
					beam.BP.FindLeftRightSidePlanesForCutPossition(positionPlane, ref leftSidePlane, ref rightSidePlane);

					CutPosition leftSidePosition = beam.BP.FindPositionByNormal(leftSidePlane.Normal);
					CutPosition rightSidePosition = beam.BP.FindPositionByNormal(rightSidePlane.Normal);
					if (!positions.Any(x => x == leftSidePosition) && !positions.Any(x => x == rightSidePosition))
					{
						isOpening = cut.CutFaces.All(x => x.F is PlanarFace)
						&& (cut.Position == CutPosition.Bottom || cut.Position == CutPosition.Top || cut.Position == CutPosition.Back || cut.Position == CutPosition.Front)
						&& FaceInfo.CheckIfConnectedFacesArePerpendicular(cut.CutFaces);
					}
				}
			}
			return isOpening;
		}

		/// <summary>
		/// Needs a closed loop on the main face, plus one face mix: 4 faces (2 cylindrical, 2
		/// planar), 5 faces (2 cylindrical, 3 planar), 8 faces (4 cylindrical, 4 planar), or 8
		/// planar faces.
		/// </summary>
		public static bool IsPosibleMortise(IParsedBeam beam, CutInfo cut)
		{
			List<Edge> lstEdges = null;
			if (FaceInfo.IsClosedLoopOnMainFace(cut.MainFace, cut.CutFaces, ref lstEdges))
			{
				if (cut.CutFaces.Count != 4 || !(cut.CutFaces.Count(x => x.F is CylindricalFace) == 2 && cut.CutFaces.Count(x => x.F is PlanarFace) == 2))
				{
					if (cut.CutFaces.Count != 5 || !(cut.CutFaces.Count(x => x.F is CylindricalFace) == 2 && cut.CutFaces.Count(x => x.F is PlanarFace) == 3))
					{
						if (cut.CutFaces.Count != 8 || !(cut.CutFaces.Count(x => x.F is CylindricalFace) == 4 && cut.CutFaces.Count(x => x.F is PlanarFace) == 4))
						{
							if (cut.CutFaces.Count == 8)
								return cut.CutFaces.Count(x => x.F is PlanarFace) == 8;
							else
								return false;
						}
					}
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Lap or bird cut: 2, 3 or 5 planar faces on the top, bottom, back or front that go
		/// through.
		/// </summary>
		public static bool IsPosibleLapOrBirdCutTypeByFaces(IParsedBeam beam, CutInfo cut)
		{
			if (cut.CutFaces.All(x => x.F is PlanarFace))
			{
				if (cut.CutFaces.Count == 2 || cut.CutFaces.Count == 3 || cut.CutFaces.Count == 5)
				{
					if (cut.Position == CutPosition.Bottom || cut.Position == CutPosition.Top || cut.Position == CutPosition.Back || cut.Position == CutPosition.Front)
					{
						return CutInfo.CheckIfCutGoesThrough(cut);
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Bird mouth on a beam edge. A success sets cut.Position to the matched side position. Any
		/// exception on the way gives false.
		/// </summary>
		public static bool IsPossibleBirdMouthOnEdge(IParsedBeam beam, CutInfo cut)
		{
			try
			{
				if (cut.CutFaces.All(x => x.F is PlanarFace) && cut.CutFaces.Count == 2)
				{
					Edge cutEdge = FaceInfo.GetConnectionEdge(cut.CutFaces[0], cut.CutFaces[1]);

					if (cutEdge is not null && cutEdge.AsCurve() is Line)
					{
						Line connectionLine = cutEdge.AsCurve() as Line;

						// The shared straight edge must run along a side plane's normal.
						if (beam.BP.SidePlanes.Any(x => VectorUtils.IsVectorsEqualAnySideByPointCompare(x.Normal, connectionLine.Direction)))
						{
							var pos = cut.HostSolidData.BF.FindCutPositions(cut.CutFaces);

							// The faces must touch exactly three bounding positions, and one of
							// them must be left or right.
							if (pos.Count == 3)
							{
								if (pos.Any(x => x == CutPosition.Left || x == CutPosition.Right))
								{
									// Normal rays 1e6 units long from both face centres must
									// intersect each other.
									var line0 = LineUtils.NewLineBound(cut.CutFaces[0].C, cut.CutFaces[0].C + cut.CutFaces[0].N * 1e6);

									var line1 = LineUtils.NewLineBound(cut.CutFaces[1].C, cut.CutFaces[1].C + cut.CutFaces[1].N * 1e6);

									if (IntersectionUtils.GetCurvesIntersectionPoint(line0, line1) is not null)
									{
										List<Tuple<CutPosition, Plane>> intersectigPlanes0 = beam.BP.FindIntersectingPlanes(line0, false);
										List<Tuple<CutPosition, Plane>> intersectigPlanes1 = beam.BP.FindIntersectingPlanes(line1, false);
										// Each ray must cross exactly two bounding planes, and
										// exactly one of those positions must be shared by both
										// rays.
										if (intersectigPlanes0.Count == 2 && intersectigPlanes1.Count == 2)
										{
											List<Tuple<CutPosition, Plane>> matchPositions = intersectigPlanes0.FindAll(x => intersectigPlanes1.Find(y => y.Item1 == x.Item1) is not null);
											if (matchPositions.Count == 1)
											{
												// The shared plane must have the same normal as a
												// side plane, compared as points, so the sense
												// matters here, unlike the any-side checks.
												if (beam.BP.SidePlanes.Any(x => PointUtils.IsTwoPointsEqual(matchPositions[0].Item2.Normal, x.Normal)))
												{
													Plane cutPlane = matchPositions[0].Item2;

													Plane supplement = beam.BP.FindPlaneWith90DegAngleToPlaneInRegardsOfRightPlane(cutPlane);

													FaceInfo fiL = cut.CutFaces[0];
													FaceInfo fiR = cut.CutFaces[1];
													XYZ vL = null;
													XYZ vR = null;

													// Sorts the two faces and their vectors into left
													// and right relative to the plane at 90 degrees to
													// the cut plane, using the document's short-curve
													// tolerance.
													FaceInfo.GetAndDefineLeftRightFaceAndVector(supplement.Normal, cutPlane.Normal, ref fiL, ref fiR, ref vL, ref vR, beam.Beam.Document.Application.ShortCurveTolerance);

													// The two vectors must be at right angles on that
													// plane, and each must be within 90 degrees of the
													// cut plane normal.
													if (vL.AngleOnPlaneTo(vR, supplement.Normal).IsDoublesEqual(Math.PI / 2))
													{
														double fiLAngle0 = vL.AngleOnPlaneTo(cutPlane.Normal, supplement.Normal);
														double fiRAngle1 = cutPlane.Normal.AngleOnPlaneTo(vR, supplement.Normal);

														if (fiLAngle0 < Math.PI / 2 && fiRAngle1 < Math.PI / 2)
														{
															cut.Position = matchPositions[0].Item1;
															return true;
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
			catch
			{
			}
			return false;
		}

		/// <summary>
		/// Profile opening: a closed loop on the main face, made of planar faces in any number, on
		/// the top, bottom, back or front, that goes through.
		/// </summary>
		public static bool IsPosibleProfileOpening(IParsedBeam beam, CutInfo cut)
		{
			List<Edge> lstEdges = null;
			if (FaceInfo.IsClosedLoopOnMainFace(cut.MainFace, cut.CutFaces, ref lstEdges))
			{
				if (cut.CutFaces.All(x => x.F is PlanarFace))
				{
					if (cut.Position == CutPosition.Bottom || cut.Position == CutPosition.Top || cut.Position == CutPosition.Back || cut.Position == CutPosition.Front)
						return CutInfo.CheckIfCutGoesThrough(cut);
				}
			}
			return false;
		}
		#endregion
	}

}
