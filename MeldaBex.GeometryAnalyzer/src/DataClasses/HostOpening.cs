/*
 * Turns a wall opening or a family instance into an opening record with an outline box, an
 * orientation vector and, when built from curves, profile curves. CreateOpening is the entry point
 * for elements. It picks the matching constructor and keeps the result only when the outline
 * diagonal exceeds the application's short curve tolerance. It then sets the category from the
 * element's category id. ApplyTransform moves the stored geometry and records the transform, which
 * LocationPointTransformed and ApplyTransformForProfile reuse.
 */
using MeldaBex.Geometry;
using MeldaBex.Geometry.Comparers;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using System;
using System.Collections.Generic;
using System.Linq;
using MeldaBex.Utilities;
using Enums = MeldaBex.GeometryAnalyzer.Enums;

namespace MeldaBex.GeometryAnalyzer.DataClasses
{
	public class HostOpening
	{
		/// <summary>
		/// Category ids that DefineCategory maps to OpeningCategory.Opening when none of its
		/// built-in cases match.
		/// </summary>
		private static readonly HashSet<int> _openingCategoryIds = new HashSet<int> { -2000999, -2000997, -2000996, -2000899, -2000898, -2000897 };

		private OpeningCategory _category = OpeningCategory.Undifiend;
		private Element _opening;
		public Element Opening
		{
			get
			{
				return _opening;
			}
			set
			{
				_opening = value;
			}
		}

		private Outline _openingOutline;
		private XYZ _orientation;
		private List<Curve> _profileCurves;

		public OpeningCategory Category
		{
			get
			{
				return _category;
			}
			set
			{
				_category = value;
			}
		}

		public HostOpening(Element opening)
		{
			_opening = opening;
		}

		public HostOpening(XYZ orientation, List<Curve> curves, OpeningCategory category = OpeningCategory.System)
		{
			_category = category;
			_orientation = orientation;
			_profileCurves = curves;
			_openingOutline = curves.GetOutline();
		}

		/// <summary>
		/// Copies category, transform, element, outline and orientation by reference, so both
		/// records share the same Outline and XYZ instances.
		/// </summary>
		public HostOpening(HostOpening ho)
		{
			Category = ho.Category;
			AppliedTransform = ho.AppliedTransform;
			Opening = ho.Opening;
			OpeningOutline = ho.OpeningOutline;
			Orientation = ho.Orientation;
		}

		public Transform AppliedTransform { get; set; }

		// if wall opening
		public HostOpening(Opening opening) : this((Element)opening)
		{
			List<Curve> openingCurves;
			if (opening.IsRectBoundary)
			{
				XYZ p0 = opening.BoundaryRect[0];
				XYZ p1 = opening.BoundaryRect[1];
				_openingOutline = new Outline(p0, p1);
				// A rectangle has no boundary curves. It stands upright in its wall, so its other two
				// corners lie plumb below p1 and above p0.
				XYZ p2 = new XYZ(p1.X, p1.Y, p0.Z), p3 = new XYZ(p0.X, p0.Y, p1.Z);
				openingCurves = new List<Curve> { Line.CreateBound(p0, p2), Line.CreateBound(p2, p1), Line.CreateBound(p1, p3), Line.CreateBound(p3, p0) };
			}
			else
			{
				_openingOutline = opening.BoundaryCurves.GeOutline();
				openingCurves = opening.BoundaryCurves.ToList();
			}
			if (_openingOutline != null)
			{
				Curve startCurve = null;
				Curve endCurve = null;
				// Orientation comes from two curves that share an endpoint: the vectors leaving
				// their common point lie in the opening's plane, so their normalized cross product
				// is its normal.
				openingCurves.FindConnectedCurves(openingCurves, ref startCurve, ref endCurve);

				if (!(startCurve is null) && !(endCurve is null))
				{
					XYZ connectionPoint = startCurve.GetConnectionPoint(endCurve, 0.0001);
					var startVector = startCurve.GetVectorFromPoint(connectionPoint, true);
					var endVector = endCurve.GetVectorFromPoint(connectionPoint, true);

					_orientation = startVector.GetCrossProduct(endVector).Normalize();
				}
				else
				{
					// Without a connected pair there is no orientation, so the outline is dropped
					// and CreateOpening returns null for this opening.
					_openingOutline = null;
				}
			}
		}

		public Outline OpeningOutline
		{
			get
			{
				return _openingOutline;
			}
			set
			{
				_openingOutline = value;
			}
		}

		public XYZ Orientation
		{
			get
			{
				return _orientation;
			}
			set
			{
				_orientation = value;
			}
		}

		public List<Curve> ProfileCurves
		{
			get
			{
				return _profileCurves;
			}
			set
			{
				_profileCurves = value;
			}
		}

		/// <summary>
		/// Uses the element's model bounding box as the outline and its facing orientation; with no
		/// box both stay null and CreateOpening rejects the instance.
		/// </summary>
		public HostOpening(FamilyInstance fi) : this((Element)fi)
		{
			var bb = fi.get_BoundingBox(null);
			if (!(bb is null))
			{
				_openingOutline = new Outline(bb.Min, bb.Max);
				Orientation = fi.FacingOrientation;
			}
		}

		/// <summary>
		/// Centre of the outline box, e.g. min (0,0,0) and max (2,4,6) give (1,2,3); null when
		/// there is no outline.
		/// </summary>
		public XYZ GetMiddlePointOfOutline()
		{
			if (OpeningOutline is object)
			{
				return (OpeningOutline.MinimumPoint + OpeningOutline.MaximumPoint) / 2;
			}
			return null;
		}

		/// <summary>
		/// Null unless an element with a point location is attached; the point is mapped by
		/// AppliedTransform when one has been set.
		/// </summary>
		public XYZ LocationPointTransformed
		{
			get
			{
				if (!(Opening is null) && Opening.Location is LocationPoint)
				{
					XYZ pt = Opening.GetLocationPointPoint();
					if (!(AppliedTransform is null))
					{
						pt = AppliedTransform.OfPoint(pt);
					}
					return pt;
				}
				return null;
			}
		}

		/// <summary>
		/// Returns null for an element that is neither Opening nor FamilyInstance, for an outline
		/// that is null or too small, and on any exception.
		/// </summary>
		public static HostOpening CreateOpening(Element opening)
		{
			try
			{
				HostOpening ho = null;
				if (opening is Opening)
				{
					ho = new HostOpening(opening as Opening);
				}
				else if (opening is FamilyInstance)
				{
					ho = new HostOpening(opening as FamilyInstance);
				}
				if (ho.OpeningOutline != null && ho.OpeningOutline.GetDiagonalLength() > opening.Document.Application.ShortCurveTolerance)
				{
					ho.DefineCategory();
					return ho;
				}
			}
			catch { }
			return null;
		}

		/// <summary>
		/// Leaves the category unchanged for unmatched ids, for a missing element or category, and
		/// on an exception.
		/// </summary>
		private void DefineCategory()
		{
			try
			{
				if (!(_opening is null) && !(_opening.Category is null))
				{
					int categoryId = _opening.Category.Id.IntegerValue;
					switch (categoryId)
					{
						case (int)BuiltInCategory.OST_Windows:
							{
								Category = OpeningCategory.Window;
								break;
							}

						case (int)BuiltInCategory.OST_Doors:
							{
								Category = OpeningCategory.Door;
								break;
							}

						case (int)BuiltInCategory.OST_GenericModel:
							{
								Category = OpeningCategory.Generic;
								break;
							}

						default:
							{
								if (_openingCategoryIds.Contains(categoryId))
								{
									Category = OpeningCategory.Opening;
								}
								break;
							}
					}
				}
			}
			catch { }
		}

		/// <summary>
		/// Replaces AppliedTransform rather than composing with it, and rewrites the stored
		/// geometry in place, so a second call moves already moved data again.
		/// </summary>
		public void ApplyTransform(Transform linkedTransfom)
		{
			AppliedTransform = linkedTransfom;
			if (_openingOutline is object)
			{
				// All eight corners are transformed and the new outline is the box around them, so
				// under a rotation min and max stay the axis-aligned extremes.
				XYZ min = _openingOutline.MinimumPoint, max = _openingOutline.MaximumPoint;
				List<XYZ> corners = new[] { min.X, max.X }.SelectMany(x => new[] { min.Y, max.Y }.SelectMany(y => new[] { min.Z, max.Z }.Select(z => linkedTransfom.OfPoint(new XYZ(x, y, z))))).ToList();
				_openingOutline = new Outline(new XYZ(corners.Min(p => p.X), corners.Min(p => p.Y), corners.Min(p => p.Z)), new XYZ(corners.Max(p => p.X), corners.Max(p => p.Y), corners.Max(p => p.Z)));
			}
			if (!(_orientation is null))
			{
				_orientation = linkedTransfom.OfVector(_orientation);
			}
			if (!_profileCurves.IsNullOrEmptyIList())
			{
				_profileCurves = _profileCurves.GetCurvesTransformed(linkedTransfom);
			}
		}

		/// <summary>
		/// Moves only the profile curves, by the stored AppliedTransform; ApplyTransform already
		/// moved them, so a call after it moves them once more.
		/// </summary>
		public void ApplyTransformForProfile()
		{
			if (!(AppliedTransform is null))
			{
				if (!_profileCurves.IsNullOrEmptyIList())
				{
					_profileCurves = _profileCurves.GetCurvesTransformed(AppliedTransform);
				}
			}
		}

		/// <summary>
		/// Width is the span of the profile points along the line. The points are projected onto
		/// the unbounded line, deduplicated and sorted by direction, and the first-to-last distance
		/// is returned; e.g. projections at 1, 3 and 4 along the line give 3. Returns 0 when no
		/// points remain or a step throws.
		/// </summary>
		public double GetWidthByPrifileInRegardToLine(Line locationLine)
		{
			try
			{
				XYZ_ByDirectionComparer comparer = new XYZ_ByDirectionComparer(locationLine.Direction);
				List<XYZ> pointsList = _profileCurves.GetPointsOfCurves(true, false, true);
				if (!pointsList.IsNullOrEmptyIList())
				{
					List<XYZ> projectedPoints = locationLine.MakeLineUnbound().GetPointsProjectedPerpendicular(pointsList);
					if (!projectedPoints.IsNullOrEmptyIList())
					{
						projectedPoints.RemoveAll(p => p is null);
						if (!projectedPoints.IsNullOrEmptyIList())
						{
							projectedPoints = projectedPoints.GetDistinctPoints();
							if (!projectedPoints.IsNullOrEmptyIList())
							{
								projectedPoints.Sort(comparer);
								XYZ p0 = projectedPoints.FirstOrDefault();
								XYZ p1 = projectedPoints.LastOrDefault();
								return LineUtils.NewLineBound(p0, p1).Length;
							}
						}
					}
				}
			}
			catch
			{ }
			return 0;
		}

		/// <summary>
		/// Projects only the outline's min and max corners onto the unbounded line; e.g. a line
		/// along X with min (0,0,0) and max (2,1,3) gives 2. Returns 0 when the outline is null or
		/// a step throws.
		/// </summary>
		public double GetWidthByOutlineInRegardToLine(Line locationLine)
		{
			try
			{
				Line unboundLocationLine = locationLine.MakeLineUnbound();
				var PointMin = unboundLocationLine.GetPointProjectedPerpendicular(_openingOutline.MinimumPoint);
				var PointMax = unboundLocationLine.GetPointProjectedPerpendicular(_openingOutline.MaximumPoint);
				return LineUtils.NewLineBound(PointMin, PointMax).Length;
			}
			catch
			{ }
			return 0;
		}
	}
}
