/*
 * Wraps a Revit beam FamilyInstance and derives geometry from its solid faces: an axis measured
 * from the solids, width and height between bounding planes, the four long edges of the uncut box,
 * and edge or plane lookups around cuts. The constructor that takes a beam builds PositionVectors
 * from the beam's facing and hand orientations. One of the Parse methods must then run. It
 * collects the faces and creates the SolidParser, whose BF, BP and Cuts back the bounding-face,
 * bounding-plane and cut properties. Until then those properties return null, and members that
 * read them need a prior parse.
 */
using Autodesk.Revit.DB;
using MeldaBex.Geometry;
using MeldaBex.Utilities;
using MeldaBex.GeometryAnalyzer.Enums;
using MeldaBex.GeometryAnalyzer.ValueObjects;
using MeldaBex.ElementUtils.GeometryUtils;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BoundaryParser;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MeldaBex.GeometryAnalyzer.Models
{
    /// <summary>
    /// با استفاده از این کلاس می‌توانیم هندسه یک تیر را به مدل‌های پیشرفته با متد‌های استاندارد و در سطوح مختلف14 ، نظیر: کت‌دار بودن،  تغییرات اویستینگ، تداخل با سایر عناصر و غیره پارس کنیم.
    /// </summary>
    public class BeamSolidParser
    {

        /// <summary>
        /// Explicit document, if one was assigned; when it is null, Doc falls back to the beam's
        /// own document without caching it.
        /// </summary>
        Document _doc = null;
        public Document Doc
        {
            get
            {
                if (this._doc == null && this.Beam != null)
                {
                    return Beam.Document;
                }
                return this._doc;
            }
            set
            {
                this._doc = value;
            }
        }
        /// <summary>
        /// Most members read orientation, location and geometry from this instance, so it must be
        /// set before anything else is used.
        /// </summary>
        public FamilyInstance Beam{ get; set; }
        /// <summary>
        /// Filled by the element constructor; the default constructor leaves it null, and the Parse
        /// methods pass it on to SolidParser and BeamBoundaryParser.
        /// </summary>
        public PositionVectors PV { get; set; }  // سمت های متوالی تیر
        private XYZ _FO
        {
            get
            {
                return Beam.FacingOrientation;
            }
        }
        private XYZ _HO
        {
            get
            {
                return Beam.HandOrientation;
            }
        }
        /// <summary>
        /// Unit vector perpendicular to both facing and hand orientation; the position vectors use
        /// its negation as Top and the vector itself as Bottom.
        /// </summary>
        private XYZ _FH_Cross
        {
            get
            {
                return Beam.FacingOrientation.CrossProduct(Beam.HandOrientation).Normalize();
            }
        }

        public bool IsElementCutted
        {
            get
            {
                return SolidUtilities.IsElementCutted(Beam);
            }
        }

        /// <summary>
        /// Lazy caches for the solid-based axis. Once both points are set they are never
        /// recomputed, even if Beam or FrameBP changes later.
        /// </summary>
        Line _locationLineBySolids = null;
        XYZ _start_P_by_Solids = null;
        XYZ _end_P_by_Solids = null;

        /// <summary>
        /// خط مرکزی المان که بر مبنای هندسه تیر محاسبه شده است، 
        /// زمانی که محور تیر معرفی نشده است این خصیصه هم مقدار نخواهد داشت.
        /// </summary>

        public Line LocationLineBySolids
        {
            get {
                // The end points are resolved first because the line is built from them; the line
                // has its own cache, so it is created only once.
                CalculateStartEndPointsBySolidsIfNull();
                // If either point is still null, for example for a beam without a location line,
                // the property stays null and the next read tries again.
                if (this._locationLineBySolids == null && this._start_P_by_Solids != null && this._end_P_by_Solids != null)
                {
                    _locationLineBySolids = LineUtils.NewLine(this._start_P_by_Solids, this._end_P_by_Solids, true);
                }
                return this._locationLineBySolids; }
            }
        public XYZ Start_P_by_Solids { get {
                CalculateStartEndPointsBySolidsIfNull();                
                return this._start_P_by_Solids; } }
        public XYZ End_P_by_Solids { get {
                CalculateStartEndPointsBySolidsIfNull();               
                return this._end_P_by_Solids; } }
        /// <summary>
        /// نقشه حرکت تیر می‌باشد
        /// </summary>
        public XYZ LoctionLineDirection { get { return VectorUtils.GetVectorOfCurve(LocationLineBySolids); } }
        /// <summary>
        /// Reads Length directly, so it needs a non-null LocationLineBySolids.
        /// </summary>
        public double L_by_Solids { get { return LocationLineBySolids.Length; } }

        /// <summary>
        /// Width is the distance from the Back plane's origin to its projection on the Front plane.
        /// Example: Back origin at y = 0 and Front plane at y = 0.3 give a projection at y = 0.3
        /// and a width of 0.3.
        /// </summary>
        public double W_by_Solids { get { return oBoundingPlanesByF.Back.Origin.DistanceTo(MeldaBex.Geometry.ProjectionUtils.PointProjectionOnPlane(oBoundingPlanesByF.Front, oBoundingPlanesByF.Back.Origin)); } }
        /// <summary>
        /// Height is measured the same way, from the Top plane's origin to its projection on the
        /// Bottom plane. Both values need a parse that filled BP.
        /// </summary>
        public double H_by_Solids { get { return oBoundingPlanesByF.Top.Origin.DistanceTo(ProjectionUtils.PointProjectionOnPlane(oBoundingPlanesByF.Bottom, oBoundingPlanesByF.Top.Origin)); } }
        #region high level geometry

        /// <summary>
        /// Filled by every Parse method after zero-area, Hermite and ruled faces have been removed.
        /// </summary>
        private List<FaceInfo> _facesAll;

        public List<FaceInfo> FacesAll
        {
            get { return _facesAll; }
            set { _facesAll = value; }
        }
        public  SolidParser SolidParserM
        {
            get; set;
        }
        /// <summary>
        /// These proxies return null until a Parse call has created SolidParserM, and their setters
        /// are silently ignored before that.
        /// </summary>
        public  BoundingFaces oBoundingFaces
        {
            get
            {
                if (SolidParserM != null)
                {
                    return SolidParserM.BF;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (SolidParserM != null)
                {
                    SolidParserM.BF = value;
                }
            }
        }
        public  BoundingPlanes oBoundingPlanesByF
        {
            get
            {
                if (SolidParserM != null)
                {
                    return SolidParserM.BP;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (SolidParserM != null)
                {
                    SolidParserM.BP = value;
                }
            }
        }

        public List<CutInfo> Cuts
        {
            get
            {
                if (SolidParserM != null)
                {
                    return SolidParserM.Cuts;
                }
                else
                {
                    return null;
                }
            }
            // Unlike the other proxies, this setter writes straight to SolidParserM, so it needs a
            // prior Parse call.
            set
            {
                SolidParserM.Cuts = value;
            }
        }
        #endregion


        #region بم برای برش‌ها

        /// <summary>
        /// CalculateUncutedBoxOfBeam sets these four lines together, from the intersections of the
        /// Back and Front planes with the Top and Bottom planes.
        /// </summary>
        public Line TableFenceL { get; set; } // خط افق جدولی جانب رو به بالا
        public Line TableFenceOpositeL { get; set; } // خط افق جدولی جانب رو به پایین
        public Line BoardTopFenceL { get; set; } // خط قائم اتکایی سمت جلو
        public Line BoardTopOpositeFenceL { get; set; } // خط قائم اتکایی سمت پشت
        public List<Line> BeamUncutedLines
        {
            get
            {
                // The box is computed only when all four lines are null. If the planes are not
                // available, the returned list holds four null entries.
                if (TableFenceL == null && TableFenceOpositeL == null && BoardTopFenceL == null && BoardTopOpositeFenceL == null)
                {
                    CalculateUncutedBoxOfBeam();
                }
                return new List<Line> { TableFenceL, TableFenceOpositeL, BoardTopFenceL, BoardTopOpositeFenceL };
            }
        }
        #endregion

        /// <summary>
        /// Set from outside; within this class it is used only to choose the direction of the axis
        /// when the solid end points are computed.
        /// </summary>
        public BoundingPlanes FrameBP { get; set; }

        public Transform Transformation = Transform.Identity;

        #region متدها

        /// <summary>
        /// سازنده پیش فرض
        /// </summary>
        public BeamSolidParser()
        {
        }

        /// <summary>
        /// سازنده کلاس
        /// </summary>
        /// <param name="element">تیر سازه‌ای که قرار است بر مبنای هندسه مدل پیشرفته اطلاعات آن استخراج گردد</param>
        public BeamSolidParser(FamilyInstance element)
        {
            Beam = element;
            // PV is derived at construction, so it reflects the beam's orientation at that moment.
            PV = GeneratePositionVectorsByBeam();
        }

        /// <summary>
        /// ایجاد سمت‌های نسبی متوالی المان تیر
        /// </summary>
        /// <returns>مجموعه پوزیشن وکتوری‌های متوالی تیر براساس جهت رو به جلو و دست چپ تیر</returns>
        public PositionVectors GeneratePositionVectorsByBeam()
        {
            // Any exception, such as a null Beam, makes the method return null instead of partial
            // vectors.
            try
            {
                // Example: facing (0,1,0) and hand (1,0,0) give Back (0,1,0), Front (0,-1,0),
                // Right (1,0,0) and Left (-1,0,0). Their cross product is (0,0,-1), so Top is
                // (0,0,1) and Bottom is (0,0,-1).
                PositionVectors pv = new PositionVectors { Back = this._FO, Front = this._FO.Negate(), Right = this._HO };
                pv.Left = pv.Right.Negate();
                pv.Top = this._FH_Cross.Negate();
                pv.Bottom = this._FH_Cross;
                return pv;
            }
            catch
            {
            }
            return null;
        }

        private void CalculateStartEndPointsBySolidsIfNull()
        {
            // Runs whenever either point is missing. After one successful computation, later reads
            // skip all of this work.
            if (this._start_P_by_Solids == null || this._end_P_by_Solids == null)
            {
                XYZ e = null;
                XYZ f = null;
                XYZ oVector_Z_ByP = LocationUtils.GetVectorOfElementLocationLine(this.Beam);
                if (FrameBP != null && FrameBP.Right != null && FrameBP.Top != null)
                {
                    // Probe point: the midpoint of the location curve, pushed 10000 units along
                    // the axis. If the plane test finds the probe in front of neither the Right
                    // nor the Top plane of FrameBP, the axis is reversed. This decides which
                    // extreme point becomes the start.
                    XYZ p = CurveUtils.GetMiddlePointOfCurve(LocationUtils.GetLocationCurveCurve(this.Beam)) + oVector_Z_ByP * 10000;
                    if (!PlaneUtils.IsPointInFrontOfPlaneByNormal(p, FrameBP.Right, false) && !PlaneUtils.IsPointInFrontOfPlaneByNormal(p, FrameBP.Top, false))
                    {
                        oVector_Z_ByP = oVector_Z_ByP.Negate();
                    }
                }
                // e and f receive the element's most distant points along the chosen vector; their
                // order sets start and end.
                ElementGeometryBoundaryUtils.GetMostDistantPointsOfElement(this.Beam, oVector_Z_ByP, ref e, ref f);
                Line l = LocationUtils.GetLocationCurveLine(this.Beam);
                // Without a location line nothing is stored, so both points stay null and the next
                // access repeats the attempt.
                if (l != null)
                {
                    if (e != null && f != null)
                    {
                        //حذف سر و ته راز‌های خط
                        l = LineUtils.MakeLineUnbound(l);
                        // The perpendicular foot of e on the axis becomes the start and the foot
                        // of f the end, so the solid's real extent is measured along the location
                        // line.
                        this._start_P_by_Solids = ProjectionUtils.GetPointProjectedWith90Deg(l, e);
                        this._end_P_by_Solids = ProjectionUtils.GetPointProjectedWith90Deg(l, f);
                    }
                    else
                    {
                        this._start_P_by_Solids = CurveUtils.GetEndPoint(l,0);
                        this._end_P_by_Solids = CurveUtils.GetEndPoint(l,1);
                    }
                }
            }
        }  

        /// <summary>
        /// این متد تمام اطلاعاتی که کلاس می‌تواند از هندسه تیر استخراج می‌کند را محاسبه می‌نماید
        /// </summary>
        /// <param name="beamGemoetryTransform">در صورتی که محاسبات بر روی هندسه ای که قبلا استخراج شده است کار می‌شود، این ترانسفرم نادیده گرفته خواهد شد</param>
        /// <param name="viewDetailLevel">منظور استخراج جزئیات هندسه تیر در این سطح‌نمایش می‌باشد</param>        
        public void ParseGeometry( Transform beamGemoetryTransform = null, ViewDetailLevel viewDetailLevel = ViewDetailLevel.Fine)
        {
            // Faces are collected using the given transform and detail level.
            this._facesAll = FaceInfo.GetFacesAll(this.Beam, beamGemoetryTransform, viewDetailLevel);
            // Faces with zero area, and Hermite and ruled faces, are dropped before any analysis
            // sees them.
            this.FacesAll.RemoveAll(x => x.F.Area.IsDoublesEqual(0) || x.F is HermiteFace || x.F is RuledFace);
            // With no faces left, SolidParserM is not reset and keeps the result of any earlier
            // parse.
            if (!this.FacesAll.IsNullOrEmptyIList())
            {
                this.SolidParserM = new SolidParser(Doc, this.PV, this.FacesAll,new BeamBoundaryParser(Doc,PV, Transform.Identity) );
                // This is the only one of the three parse methods that calls AnalyzeCuts.
                this.SolidParserM.AnalyzeCuts();
            }
        }

        /// <summary>
        /// Same face collection as ParseGeometry, always at Fine detail. It analyses bounding
        /// planes and faces instead of cuts, then builds the uncut box.
        /// </summary>
        public  void ParseBeamBoundingGeometry(Transform beamGemoetryTransform = null)
        {
            this._facesAll = FaceInfo.GetFacesAll(this.Beam, beamGemoetryTransform, ViewDetailLevel.Fine);
            this.FacesAll.RemoveAll(x => x.F.Area.IsDoublesEqual(0) || x.F is HermiteFace || x.F is RuledFace);
            if (!this.FacesAll.IsNullOrEmptyIList())
            {
                this.SolidParserM = new SolidParser(Doc, this.PV, this.FacesAll,new BeamBoundaryParser(Doc,PV,Transform.Identity));
                this.SolidParserM.AnalyzeBoundingPlanesAndFaces();
                // The box needs the bounding planes that the analysis has just set, so this call
                // must come after it.
                CalculateUncutedBoxOfBeam();
            }
        }

        /// <summary>
        /// getBoundingFaces chooses between full bounding-face analysis and a lighter analysis of
        /// the planes alone.
        /// </summary>
        public void ParseBoundingGeometry(Transform beamGemoetryTransform = null, bool getBoundingFaces=false)
        {
            this._facesAll = FaceInfo.GetFacesAll(this.Beam, beamGemoetryTransform, ViewDetailLevel.Fine);
            this.FacesAll.RemoveAll(x => x.F.Area.IsDoublesEqual(0) || x.F is HermiteFace || x.F is RuledFace);
            if (!this.FacesAll.IsNullOrEmptyIList())
            {
                this.SolidParserM = new SolidParser(Doc, this.PV, this.FacesAll,new BeamBoundaryParser(Doc,PV, Transform.Identity));
                if (getBoundingFaces)
                {
                    this.SolidParserM.AnalyzeBoundingPlanesAndFaces();
                }
                else
                {
                    // Reading LocationLineBySolids here triggers the lazy end-point computation,
                    // so FrameBP should already be set if it is meant to orient the axis.
                    this.SolidParserM.AnalyzeBoundingPlanes(this.LocationLineBySolids);
                }
                CalculateUncutedBoxOfBeam();
            }
        }

        /// <summary>
        /// For a cut on one side, returns the edges and planes of the two neighbouring sides in the
        /// cross-section. Bottom gives Back then Front, Top gives Front then Back, Back gives
        /// Bottom then Top, and Front gives Top then Bottom. Any other position leaves the ref
        /// arguments unchanged.
        /// </summary>
        public void GetCutSideEdges(CutPosition currentCutPos, List<CutPosition> cutSides, List<FaceInfo> cutFaces, ref List<Edge> cutSide1Edges, ref List<Edge> cutSide2Edges, ref Plane cutSide1Plane, ref Plane cutSide2Plane)
        {
            if (currentCutPos == CutPosition.Bottom)
            {
                cutSide1Edges = this.FindEdgesOnBoundigFacesByPosition(CutPosition.Back, cutFaces);
                cutSide2Edges = this.FindEdgesOnBoundigFacesByPosition(CutPosition.Front, cutFaces);
                cutSide1Plane = this.GetBoundingPlaneByPosition(CutPosition.Back);
                cutSide2Plane = this.GetBoundingPlaneByPosition(CutPosition.Front);
            }
            else if (currentCutPos == CutPosition.Top)
            {
                cutSide1Edges = this.FindEdgesOnBoundigFacesByPosition(CutPosition.Front, cutFaces);
                cutSide2Edges = this.FindEdgesOnBoundigFacesByPosition(CutPosition.Back, cutFaces);
                cutSide1Plane = this.GetBoundingPlaneByPosition(CutPosition.Front);
                cutSide2Plane = this.GetBoundingPlaneByPosition(CutPosition.Back);
            }
            else if (currentCutPos == CutPosition.Back)
            {
                cutSide1Edges = this.FindEdgesOnBoundigFacesByPosition(CutPosition.Bottom, cutFaces);
                cutSide2Edges = this.FindEdgesOnBoundigFacesByPosition(CutPosition.Top, cutFaces);
                cutSide1Plane = this.GetBoundingPlaneByPosition(CutPosition.Bottom);
                cutSide2Plane = this.GetBoundingPlaneByPosition(CutPosition.Top);
            }
            else if (currentCutPos == CutPosition.Front)
            {
                cutSide1Edges = this.FindEdgesOnBoundigFacesByPosition(CutPosition.Top, cutFaces);
                cutSide2Edges = this.FindEdgesOnBoundigFacesByPosition(CutPosition.Bottom, cutFaces);
                cutSide1Plane = this.GetBoundingPlaneByPosition(CutPosition.Top);
                cutSide2Plane = this.GetBoundingPlaneByPosition(CutPosition.Bottom);
            }
        }

        /// <summary>
        /// Same side pairing and order as GetCutSideEdges, but only the two bounding planes are
        /// resolved.
        /// </summary>
        public void GetCutSidePlanes(CutPosition currentCutPos, ref Plane cutSide1Plane, ref Plane cutSide2Plane)
        {
            if (currentCutPos == CutPosition.Bottom)
            {
                cutSide1Plane = this.GetBoundingPlaneByPosition(CutPosition.Back);
                cutSide2Plane = this.GetBoundingPlaneByPosition(CutPosition.Front);
            }
            else if (currentCutPos == CutPosition.Top)
            {
                cutSide1Plane = this.GetBoundingPlaneByPosition(CutPosition.Front);
                cutSide2Plane = this.GetBoundingPlaneByPosition(CutPosition.Back);
            }
            else if (currentCutPos == CutPosition.Back)
            {
                cutSide1Plane = this.GetBoundingPlaneByPosition(CutPosition.Bottom);
                cutSide2Plane = this.GetBoundingPlaneByPosition(CutPosition.Top);
            }
            else if (currentCutPos == CutPosition.Front)
            {
                cutSide1Plane = this.GetBoundingPlaneByPosition(CutPosition.Top);
                cutSide2Plane = this.GetBoundingPlaneByPosition(CutPosition.Bottom);
            }
        }

        /// <summary>
        /// Needs oBoundingPlanesByF, which exists only after a Parse call.
        /// </summary>
        public Plane GetBoundingPlaneByPosition(CutPosition position)
        {
            return this.oBoundingPlanesByF.GetBoundingPlaneByPosition(position);
        }

        /// <summary>
        /// Each position maps to its own list of bounding faces, and a matching side may yield an
        /// empty list. Positions outside the six sides return null. This method needs
        /// oBoundingFaces, which only a parse that analysed bounding faces provides.
        /// </summary>
        public List<Edge> FindEdgesOnBoundigFacesByPosition(CutPosition position, List<FaceInfo> faces)
        {
            if (position == CutPosition.Bottom)
            {
                return FindEdgesWhichAreConnectedToFaces(this.oBoundingFaces.BottomFaces, faces);
            }
            else if (position == CutPosition.Top)
            {
                return FindEdgesWhichAreConnectedToFaces(this.oBoundingFaces.TopFaces, faces);
            }
            else if (position == CutPosition.Back)
            {
                return FindEdgesWhichAreConnectedToFaces(this.oBoundingFaces.BackFaces, faces);
            }
            else if (position == CutPosition.Front)
            {
                return FindEdgesWhichAreConnectedToFaces(this.oBoundingFaces.FrontFaces, faces);
            }
            else if (position == CutPosition.Left)
            {
                return FindEdgesWhichAreConnectedToFaces(this.oBoundingFaces.LeftFaces, faces);
            }
            else if (position == CutPosition.Right)
            {
                return FindEdgesWhichAreConnectedToFaces(this.oBoundingFaces.RightFaces, faces);
            }
            return null;
        }

        /// <summary>
        /// Keeps each edge of each given face that EdgeUtils.IsEqual matches with an edge of any
        /// bounding face. Example: a cut face with four edges, one of which lies on a Top face,
        /// contributes that single edge. An edge shared by two given faces is added once for each
        /// face.
        /// </summary>
        public List<Edge> FindEdgesWhichAreConnectedToFaces(List<FaceInfo> boundingFaces, List<FaceInfo> faces)
        {
            List<Edge> list = new List<Edge>();
            // Any exception ends the loop and the edges found so far are returned.
            try
            {
                foreach (FaceInfo f in faces)
                {
                    List<Edge> edges = f.EdgesAll.FindAll(e => boundingFaces.Any(bF => bF.EdgesAll.Any(me => EdgeUtils.IsEqual(e, me))));
                    if (!edges.IsNullOrEmptyIList())
                    {
                        list.AddRange(edges);
                    }
                }
            }
            catch
            {
            }
            return list;
        }
        #endregion

        /// <summary>
        /// The four intersection lines of Back and Front with Top and Bottom are passed, together
        /// with LocationLineBySolids, to LineProjectationOnLine. The results are stored as the box
        /// edges.
        /// </summary>
        public void CalculateUncutedBoxOfBeam()
        {
            // All six planes must exist, although only four of them are intersected. If any is
            // missing, the stored lines keep their earlier values.
            if (this.oBoundingPlanesByF != null && this.oBoundingPlanesByF.Back != null && this.oBoundingPlanesByF.Front != null && this.oBoundingPlanesByF.Top != null && this.oBoundingPlanesByF.Bottom != null && this.oBoundingPlanesByF.Left != null && this.oBoundingPlanesByF.Right != null)
            {
                Line topBackIsection = IntersectionUtils.PlanePlaneIntersection(this.oBoundingPlanesByF.Back, this.oBoundingPlanesByF.Top);
                Line bottomBackIsection = IntersectionUtils.PlanePlaneIntersection(this.oBoundingPlanesByF.Back, this.oBoundingPlanesByF.Bottom);
                Line topFrontIsection = IntersectionUtils.PlanePlaneIntersection(this.oBoundingPlanesByF.Front, this.oBoundingPlanesByF.Top);
                Line bottomFrontIsection = IntersectionUtils.PlanePlaneIntersection(this.oBoundingPlanesByF.Front, this.oBoundingPlanesByF.Bottom);
                // If any pair of planes gives no intersection line, none of the four lines is
                // updated.
                if (topBackIsection != null && bottomBackIsection != null && topFrontIsection != null && bottomFrontIsection != null)
                {
                    this.TableFenceL = ProjectionUtils.LineProjectationOnLine(this.LocationLineBySolids, topBackIsection);
                    this.TableFenceOpositeL = ProjectionUtils.LineProjectationOnLine(this.LocationLineBySolids, bottomBackIsection);
                    this.BoardTopFenceL = ProjectionUtils.LineProjectationOnLine(this.LocationLineBySolids, topFrontIsection);
                    this.BoardTopOpositeFenceL = ProjectionUtils.LineProjectationOnLine(this.LocationLineBySolids, bottomFrontIsection);
                }
            }
        }

        public double CalculateDistanceFromStart(Curve curve, ref XYZ fenceIntersection)
        {
            try
            {
                // The curve is intersected with the Top plane first. The Back plane is used only
                // when the curve does not meet the Top plane.
                fenceIntersection = IntersectionUtils.CurvePlaneIntersection(curve, this.oBoundingPlanesByF.Top, true);
                if (fenceIntersection == null)
                {
                    fenceIntersection = IntersectionUtils.CurvePlaneIntersection(curve, this.oBoundingPlanesByF.Back, true);
                }
                if (fenceIntersection != null)
                {
                    // The result is the intersection point's distance to the Left bounding plane.
                    // Example: a hit 2.5 units from that plane returns 2.5.
                    return fenceIntersection.DistanceTo(ProjectionUtils.PointProjectionOnPlane(this.oBoundingPlanesByF.Left, fenceIntersection));
                }
            }
            catch
            {
            }
            // Zero is returned when there is no intersection or an exception occurs, as well as
            // for a hit that lies exactly on the Left plane.
            return 0;
        }

        public Plane FindPlaneBoundingFacePosition(XYZ n, ref CutPosition position)
        {
            // Every side is tested in turn, so a later match overrides an earlier one. The
            // precedence is Back, then Front, Bottom, Top, Right, Left. The caller must pass
            // position as CutPosition.None, or a stale value may be used when nothing matches.
            if (this.oBoundingFaces != null)
            {
                // A side matches when any of its faces has a normal almost equal to n. The
                // direction counts, so a face whose normal points the opposite way does not match.
                if (this.oBoundingFaces.LeftFaces != null && this.oBoundingFaces.LeftFaces.Any(x => x.N.IsAlmostEqualTo(n)))
                {
                    position = CutPosition.Left;
                }
                if (this.oBoundingFaces.RightFaces != null && this.oBoundingFaces.RightFaces.Any(x => x.N.IsAlmostEqualTo(n)))
                {
                    position = CutPosition.Right;
                }
                if (this.oBoundingFaces.TopFaces != null && this.oBoundingFaces.TopFaces.Any(x => x.N.IsAlmostEqualTo(n)))
                {
                    position = CutPosition.Top;
                }
                if (this.oBoundingFaces.BottomFaces != null && this.oBoundingFaces.BottomFaces.Any(x => x.N.IsAlmostEqualTo(n)))
                {
                    position = CutPosition.Bottom;
                }
                if (this.oBoundingFaces.FrontFaces != null && this.oBoundingFaces.FrontFaces.Any(x => x.N.IsAlmostEqualTo(n)))
                {
                    position = CutPosition.Front;
                }
                if (this.oBoundingFaces.BackFaces != null && this.oBoundingFaces.BackFaces.Any(x => x.N.IsAlmostEqualTo(n)))
                {
                    position = CutPosition.Back;
                }
                // With no match the method returns null, and also when oBoundingFaces is missing.
                if (position != CutPosition.None)
                {
                    return this.GetBoundingPlaneByPosition(position);
                }
            }
            return null;
        }

        /// <summary>
        /// تطابق صفحات مورد نظر با جهات ساختمانی در عناصر سازه‌ای
        /// </summary>
        /// <param name="position">جبهه مورد نظر</param>
        /// <returns>آنچه که در خواست یک نظر است</returns>
        public static int GetRederenceSide(CutPosition position)
        {
            // Fixed codes: Front 1, Bottom 2, Back 3 and Top 4. Left, Right and any other position
            // give -1.
            if (position == CutPosition.Bottom) return 2;
            else if (position == CutPosition.Top) return 4;
            else if (position == CutPosition.Back) return 3;
            else if (position == CutPosition.Front) return 1;
            else return -1;
        }

    }
}
