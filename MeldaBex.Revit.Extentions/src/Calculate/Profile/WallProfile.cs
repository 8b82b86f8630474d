/*
 * Derives the outline of a Revit wall's side face, plus a reference line and plane for that wall.
 * WallProfile caches its results lazily in fields. Profile and ProfileWithOpenings come from
 * WallProfileManager, while ProfileCurve and ProfilePlane come from the virtual GetCoreLayerCurve
 * and GetProfilePlane; WallProfileSplitWalls overrides both to use the wall's location curve
 * instead of the core layer. Each manager calculation edits the model inside a SubTransaction
 * (clearing sweeps and reveals, and in two of them deleting hosted inserts), reads the exterior
 * face's edge loops, rolls the edits back and then merges collinear straight edges. Because of
 * that SubTransaction, callers need an open Transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using MeldaBex.Geometry;

namespace MeldaBex.Revit.Extentions.Calculate.Profile
{
    /// <summary>
    /// Each cached field is filled on its first read and kept after that; nothing clears the
    /// caches.
    /// </summary>
    public class WallProfile
    {
        protected Wall _wall;
        /// <summary>
        /// Stays null until Profile is first read.
        /// </summary>
        protected CurveArray _profile;
        /// <summary>
        /// Protected so that WallProfileSplitWalls can fill the same field from its own
        /// calculation; either setter can also supply the value directly.
        /// </summary>
        protected CurveArray _profileWithOpenings;

        /// <summary>
        /// Stays null when GetProfilePlane fails, so ProfilePlane calls it again on the next read.
        /// </summary>
        private Plane _profilePlane;
        private Curve _profileCurve;

        public Curve ProfileCurve
        {
            get
            {
                // A null result from GetCoreLayerCurve is not cached, so every later read computes
                // it again.
                if (_profileCurve == null)
                    _profileCurve = GetCoreLayerCurve();

                return _profileCurve;
            }
        }

        public Wall WallElement
        {
            get { return _wall; }
            // Setting a new wall leaves any profiles, plane or curve cached for the old wall in
            // place.
            set { _wall = value; }
        }

        public WallProfile(Wall wall)
        {
            _wall = wall;
        }

        public CurveArray Profile
        {
            get
            {
                if (_profile == null)
                {
                    // Reading Profile also recomputes _profileCurve and overwrites any value that
                    // ProfileCurve had cached.
                    _profile = WallProfileManager.GetProfile(_wall);

                    _profileCurve = GetCoreLayerCurve();
                }
                return _profile;
            }
        }

        public CurveArray ProfileWithOpenings
        {
            get
            {
                if (_profileWithOpenings == null)
                {
                    // Which calculation runs depends on the static type: a WallProfileSplitWalls
                    // read through a WallProfile reference lands here, not in the split-wall
                    // version.
                    _profileWithOpenings = WallProfileManager.GetProfileWithOpenings(_wall);
                }
                return _profileWithOpenings;
            }
            set { _profileWithOpenings = value; }
        }

        public Plane ProfilePlane
        {
            get
            {
                if (_profilePlane == null)
                {
                    _profilePlane = GetProfilePlane();
                }
                return _profilePlane;
            }
        }

        public virtual Plane GetProfilePlane()
        {
            Plane res = null;
            try
            {
                // The normal is the wall's Orientation and the origin is the start of a freshly
                // computed core layer curve, not the cached ProfileCurve. Any exception, such as
                // no core layer being found, leaves res null.
                res = PlaneUtils.NewPlane(_wall.Orientation, CurveUtils.GetEndPoint(GetCoreLayerCurve(), 0));
            }
            catch { }
            return res;
        }

        public virtual Curve GetCoreLayerCurve()
        {
            double width = 0;
            // The layer width is discarded; callers who need it use the static overload with the
            // out parameter.
            return GetCoreLayerCurve(_wall, out width);
        }

        public static Curve GetCoreLayerCurve(Wall wall)
        {
            double width = 0;
            return GetCoreLayerCurve(wall, out width);
        }
        
        
        
        
        
        
        /// <summary>
        /// Locates the first core layer of the wall type and returns the wall's location line
        /// shifted sideways onto the middle of that layer. It also reports the layer's width and
        /// whether its function is Structure. The width stays 0 and the flag stays false whenever
        /// null is returned.
        /// </summary>
        public static Curve GetCoreLayerCurve(Wall wall, out double width, out bool isCoreStructure)
        {
            isCoreStructure = false;
            width = 0;
            try
            {
                // GetCompoundStructure returns null for wall types that have no layered structure;
                // in that case the method falls through to null.
                CompoundStructure struc = wall.WallType.GetCompoundStructure();
                if (struc != null)
                {
                    IList<CompoundStructureLayer> compoundStructureLayer = struc.GetLayers();
                    // Running total of the widths of the layers before the current one; the offset
                    // is measured across them from the wall face that Orientation points to.
                    double previousWidth = 0;
                    if (compoundStructureLayer != null)
                    {
                        foreach (CompoundStructureLayer layer in compoundStructureLayer)
                        {
                            double currLayerWidth = layer.Width;
                            // Offset from the centreline to the middle of this layer. For example,
                            // a wall 0.5 wide with layers 0.2, 0.2 (core) and 0.1: at the core
                            // layer, previousWidth is 0.2, so dist = -0.1 - 0.2 + 0.25 = -0.05, a
                            // point 0.05 behind the centreline.
                            double dist = (-0.5 * currLayerWidth) - previousWidth + wall.Width / 2;
                            if (struc.IsCoreLayer(layer.LayerId))
                            {
                                XYZ vec = wall.Orientation * dist;
                                Curve curve = LocationUtils.GetLocationCurveCurve(wall);
                                // A bound line is built between the two shifted endpoints, so an
                                // arced location curve produces its straight chord rather than an
                                // offset arc.
                                Line coreCurve = LineUtils.NewLineBound(((CurveUtils.GetEndPoint(curve, 0)) + vec), ((CurveUtils.GetEndPoint(curve, 1)) + vec));
                                width = layer.Width;
                                isCoreStructure = (layer.Function == MaterialFunctionAssignment.Structure);
                                // Returns at the first core layer, so any later core layers are
                                // never considered.
                                return coreCurve;
                            }
                            else
                            {
                                // Only layers that are not core add to the running width, and this
                                // is reached only before the first core layer.
                                previousWidth += currLayerWidth;
                            }
                        }
                    }
                }
            }
            catch { }
            // Reached when the type has no compound structure, has no core layer, or an exception
            // occurs, for example if the location curve can't be read.
            return null;
        }





        /// <summary>
        /// Same offset calculation as the three-output overload, but without reporting the layer's
        /// function.
        /// </summary>
        public static Curve GetCoreLayerCurve(Wall wall, out double width)
        {
            width = 0;
            try
            {
                CompoundStructure struc = wall.WallType.GetCompoundStructure();
                if (struc != null)
                {
                    IList<CompoundStructureLayer> compoundStructureLayer = struc.GetLayers();
                    double previousWidth = 0;
                    if (compoundStructureLayer != null)
                    {
                        foreach (CompoundStructureLayer layer in compoundStructureLayer)
                        {
                            double currLayerWidth = layer.Width;
                            double dist = (-0.5 * currLayerWidth) - previousWidth + wall.Width / 2;
                            if (struc.IsCoreLayer(layer.LayerId))
                            {
                                XYZ vec = wall.Orientation * dist;
                                Curve curve = LocationUtils.GetLocationCurveCurve(wall);
                                Line coreCurve = LineUtils.NewLineBound(((CurveUtils.GetEndPoint(curve, 0)) + vec), ((CurveUtils.GetEndPoint(curve, 1)) + vec));
                                width = layer.Width;
                                return coreCurve;
                            }
                            else
                            {
                                previousWidth += currLayerWidth;
                            }
                        }
                    }
                }
            }
            catch { }
            return null;
        }
    }

    /// <summary>
    /// Uses the wall's location curve, not the core layer, as its reference line; its plane faces
    /// the opposite way for flipped walls.
    /// </summary>
    public class WallProfileSplitWalls : WallProfile
    {
        public WallProfileSplitWalls(Wall wall)
            : base(wall)
        {
        }

        /// <summary>
        /// This property hides the base property rather than overriding it, because the base one is
        /// not virtual. The split-wall calculation applies only when the object is accessed through
        /// this type.
        /// </summary>
        public CurveArray ProfileWithOpenings
        {
            get
            {
                if (_profileWithOpenings == null)
                {
                    _profileWithOpenings = WallProfileManager.CalculateProfileWithOpeningsWallSplit(this.WallElement);
                }
                return _profileWithOpenings;
            }
            set { _profileWithOpenings = value; }
        }

        public override Plane GetProfilePlane()
        {
            Plane res = null;
            try
            {
                // Flipped swaps the wall's sides, so the normal is negated to keep the plane
                // consistently oriented. The origin is the start of the location curve in both
                // cases.
                if (!this.WallElement.Flipped)
                {
                    res = PlaneUtils.NewPlane(this.WallElement.Orientation, CurveUtils.GetEndPoint(LocationUtils.GetLocationCurveCurve(this.WallElement), 0));
                }
                else
                {
                    res = PlaneUtils.NewPlane(this.WallElement.Orientation.Negate(), CurveUtils.GetEndPoint(LocationUtils.GetLocationCurveCurve(this.WallElement), 0));
                }
            }
            catch { }
            return res;
        }

        public override Curve GetCoreLayerCurve()
        {
            // Because Profile and ProfileCurve call this override, both yield the location curve
            // for split walls.
            return LocationUtils.GetLocationCurveCurve(_wall);
        }
    }

    /// <summary>
    /// The document is restored after each calculation. Any failure produces an empty or partial
    /// CurveArray instead of an exception.
    /// </summary>
    public static class WallProfileManager
    {
        public static CurveArray GetProfile(Wall wall)
        {
            return CalculateProfile(wall);
        }

        public static CurveArray GetProfileWithOpenings(Wall wall)
        {
            return CalculateProfileWithOpenings(wall);
        }

        /// <summary>
        /// Builds the outer outline of the exterior face with every insert removed, so the result
        /// traces the whole wall and not the edges cut around windows or doors.
        /// </summary>
        private static CurveArray CalculateProfile(Wall wall)
        {
            CurveArray returnValue = new CurveArray();
            try
            {
                // Collects rectangular openings, shadows, embedded walls and shared embedded
                // inserts, all of which are deleted below.
                IList<ElementId> hostedFamilyInstances = wall.FindInserts(true, true, true, true);

                CurveArray profile = new CurveArray();

                // A SubTransaction can only start inside an open Transaction. Because Start sits
                // outside the inner try, a failure here goes to the outer catch and an empty array
                // is returned.
                SubTransaction trans = new SubTransaction(wall.Document);
                trans.Start();
                try
                {
                    foreach (ElementId hostedFamilyInst in hostedFamilyInstances)
                    {
                        MeldaBex.ElementUtils.DocumentUtils.DeleteElement(MeldaBex.ElementUtils.CollectorUtils.GetElement(wall.Document, hostedFamilyInst));
                    }

                    try
                    {
                        CompoundStructure cmpStr = wall.WallType.GetCompoundStructure();
                        // GetCompoundStructure hands back a copy, so the cleared structure must be
                        // written back to the type. Until rollback, this also strips sweeps and
                        // reveals from every wall of that type.
                        cmpStr.ClearWallSweeps(WallSweepType.Sweep);
                        cmpStr.ClearWallSweeps(WallSweepType.Reveal);
                        wall.WallType.SetCompoundStructure(cmpStr);
                    } catch { }

                    // Regeneration makes the deletions and the cleared sweeps show up in the wall
                    // geometry before the face is read.
                    wall.Document.Regenerate();

                    // The wall is looked up again after regeneration. If the exterior side has no
                    // faces, refs[0] throws and the inner catch rolls back.
                    IList<Reference> refs = HostObjectUtils.GetSideFaces(MeldaBex.ElementUtils.CollectorUtils.GetElement(wall.Document, wall.Id) as Wall, ShellLayerType.Exterior);
                    GeometryObject geom = wall.GetGeometryObjectFromReference(refs[0]);
                    if (geom is PlanarFace)
                    {
                        PlanarFace face = (geom as PlanarFace);
                        if (face.EdgeLoops != null && !face.EdgeLoops.IsEmpty)
                        {
                            // Only the loop picked by GetLongestEdgeLoop is kept, so inner loops
                            // are dropped.
                            foreach (Edge e in CurveArrayUtils.GetLongestEdgeLoop(face.EdgeLoops))
                            {
                                returnValue.Append(e.AsCurve());
                                // The raw edges go into returnValue as a fallback and into profile
                                // as the input for merging.
                                profile.Append(e.AsCurve());
                            }
                        }
                    }

                    if (geom is CylindricalFace)
                    {
                        CylindricalFace face = (geom as CylindricalFace);
                        if (face.EdgeLoops != null && !face.EdgeLoops.IsEmpty)
                        {
                            foreach (Edge e in CurveArrayUtils.GetLongestEdgeLoop(face.EdgeLoops))
                            {
                                returnValue.Append(e.AsCurve());
                                profile.Append(e.AsCurve());
                            }
                        }
                    }
                    // The rollback undoes every deletion and type change; the curves read so far
                    // stay in the arrays. Regenerating again brings the geometry back in step with
                    // the restored model.
                    if (trans.GetStatus() == TransactionStatus.Started)
                        trans.RollBack();
                    wall.Document.Regenerate();
                }
                catch (Exception)
                {
                    // Curves appended before the failure stay in both arrays and still go on to
                    // merging.
                    trans.RollBack();
                    wall.Document.Regenerate();
                }

                CurveArray recieveCurves = new CurveArray();
                // A rectangle result is a set of exactly four merged lines.
                if (IsCurveArrayRectangleAndJoinSegments(ref profile, out recieveCurves))
                {
                    returnValue = recieveCurves;
                }
                // Any non-empty merge result replaces the raw edges, rectangle or not. The raw
                // edges remain only when merging yields nothing, such as when there are fewer than
                // four straight edges.
                if (recieveCurves.Size > 0)
                {
                    returnValue = recieveCurves;
                }
            }
            catch { }

            return returnValue;
        }

        /// <summary>
        /// Inserts are not deleted here, so the holes that openings cut remain as extra loops on
        /// the exterior face, and the outline includes those holes.
        /// </summary>
        private static CurveArray CalculateProfileWithOpenings(Wall wall)
        {
            CurveArray returnValue = new CurveArray();
            try
            {
                CurveArray profile = new CurveArray();
                
                SubTransaction trans = new SubTransaction(wall.Document);
                trans.Start();
                try
                {
                    try
                    {
                        // The sweeps and reveals are removed so that their edges do not enter the
                        // profile; the change is rolled back below with the rest.
                        CompoundStructure cmpStr = wall.WallType.GetCompoundStructure();
                        cmpStr.ClearWallSweeps(WallSweepType.Sweep);
                        cmpStr.ClearWallSweeps(WallSweepType.Reveal);
                        wall.WallType.SetCompoundStructure(cmpStr);
                    }
                    catch { }

                    wall.Document.Regenerate();

                    IList<Reference> refs = HostObjectUtils.GetSideFaces(MeldaBex.ElementUtils.CollectorUtils.GetElement(wall.Document, wall.Id) as Wall, ShellLayerType.Exterior);
                    GeometryObject geom = wall.GetGeometryObjectFromReference(refs[0]);
                    if (geom is PlanarFace)
                    {
                        PlanarFace face = (geom as PlanarFace);
                        if (face.EdgeLoops != null && !face.EdgeLoops.IsEmpty)
                        {
                            // Every loop is kept: the outer boundary and the holes the openings cut.
                            foreach (Edge e in face.EdgeLoops.Cast<EdgeArray>().SelectMany(loop => loop.Cast<Edge>()))
                            {
                                returnValue.Append(e.AsCurve());
                                profile.Append(e.AsCurve());
                            }
                        }
                    }

                    if (geom is CylindricalFace)
                    {
                        CylindricalFace face = (geom as CylindricalFace);
                        if (face.EdgeLoops != null && !face.EdgeLoops.IsEmpty)
                        {
                            // Edges of every loop are flattened into a single sequence, with the
                            // outer boundary and the holes mixed together.
                            foreach (Edge e in face.EdgeLoops.Cast<EdgeArray>().SelectMany(loop => loop.Cast<Edge>()))
                            {
                                returnValue.Append(e.AsCurve());
                                profile.Append(e.AsCurve());
                            }
                        }
                    }
                    if (trans.GetStatus() == TransactionStatus.Started)
                        trans.RollBack();
                    wall.Document.Regenerate();
                }
                catch (Exception)
                {
                    trans.RollBack();
                    wall.Document.Regenerate();
                }

                CurveArray recieveCurves = new CurveArray();
                // Merging runs over all loops at once; the rectangle test counts the merged curves
                // of every group together.
                if (IsCurveArrayRectangleAndJoinSegments(ref profile, out recieveCurves))
                {
                    returnValue = recieveCurves;
                }
                if (recieveCurves.Size > 0)
                {
                    returnValue = recieveCurves;
                }
            }
            catch { }

            return returnValue;
        }

        /// <summary>
        /// Deletes inserts as CalculateProfile does, but keeps the edges of every loop on the face
        /// rather than only the longest. WallProfileSplitWalls relies on it.
        /// </summary>
        public static CurveArray CalculateProfileWithOpeningsWallSplit(Wall wall)
        {
            CurveArray returnValue = new CurveArray();
            try
            {
                IList<ElementId> hostedFamilyInstances = wall.FindInserts(true, true, true, true);

                CurveArray profile = new CurveArray();

                SubTransaction trans = new SubTransaction(wall.Document);
                trans.Start();
                try
                {
                    foreach (ElementId hostedFamilyInst in hostedFamilyInstances)
                    {
                        MeldaBex.ElementUtils.DocumentUtils.DeleteElement(MeldaBex.ElementUtils.CollectorUtils.GetElement(wall.Document, hostedFamilyInst));
                    }

                    try
                    {
                        CompoundStructure cmpStr = wall.WallType.GetCompoundStructure();
                        cmpStr.ClearWallSweeps(WallSweepType.Sweep);
                        cmpStr.ClearWallSweeps(WallSweepType.Reveal);
                        wall.WallType.SetCompoundStructure(cmpStr);
                    } catch { }

                    wall.Document.Regenerate();

                    IList<Reference> refs = HostObjectUtils.GetSideFaces(MeldaBex.ElementUtils.CollectorUtils.GetElement(wall.Document, wall.Id) as Wall, ShellLayerType.Exterior);
                    GeometryObject geom = wall.GetGeometryObjectFromReference(refs[0]);
                    if (geom is PlanarFace)
                    {
                        PlanarFace face = (geom as PlanarFace);
                        if (face.EdgeLoops != null && !face.EdgeLoops.IsEmpty)
                        {
                            // Unlike CalculateProfile, there is no GetLongestEdgeLoop filtering
                            // here; each loop's edges are appended in the order they are
                            // enumerated.
                            foreach (EdgeArray ca in face.EdgeLoops)
                            {
                                foreach (Edge e in ca)
                                {
                                    returnValue.Append(e.AsCurve());
                                    profile.Append(e.AsCurve());
                                }
                            }
                        }
                    }

                    if (geom is CylindricalFace)
                    {
                        CylindricalFace face = (geom as CylindricalFace);
                        if (face.EdgeLoops != null && !face.EdgeLoops.IsEmpty)
                        {
                            foreach (EdgeArray ca in face.EdgeLoops)
                            {
                                foreach (Edge e in ca)
                                {
                                    returnValue.Append(e.AsCurve());
                                    profile.Append(e.AsCurve());
                                }
                            }
                        }
                    }
                    if (trans.GetStatus() == TransactionStatus.Started)
                        trans.RollBack();
                    wall.Document.Regenerate();
                }
                catch (Exception)
                {
                    trans.RollBack();
                    wall.Document.Regenerate();
                }

                CurveArray recieveCurves = new CurveArray();
                // Like the other calculations, a non-empty merge result replaces the raw edges.
                if (IsCurveArrayRectangleAndJoinSegments(ref profile, out recieveCurves))
                {
                    returnValue = recieveCurves;
                }
                if (recieveCurves.Size > 0)
                {
                    returnValue = recieveCurves;
                }
            }
            catch { }

            return returnValue;
        }


        /// <summary>
        /// Sorts profile curves into top, bottom and side sets by comparing them with the height
        /// and line of the wall's base. Only the top curves are returned; the other two sets come
        /// back through the out arrays. An exception stops the sort and leaves the lists partly
        /// filled.
        /// </summary>
        public static List<Curve> GetTopCurvesReturnWhatsLeftOfProfile(Document doc, CurveArray profile, Wall wall, Plane lcFacePlane, out CurveArray profileBottomCurves, out CurveArray profileSideCurves)
        {
            List<Curve> topCurvesList = new List<Curve>();
            profileBottomCurves = new CurveArray();
            profileSideCurves = new CurveArray();
            try
            {
                // An unbounded base line: the location curve's start point is projected onto
                // lcFacePlane and the line runs along the location curve's vector, so it lies in
                // the face plane at the wall's base.
                Line baseLine = LineUtils.NewLineUnbound(ProjectionUtils.PointProjectionOnPlane(lcFacePlane.Normal, lcFacePlane.Origin, CurveUtils.GetEndPoint(LocationUtils.GetLocationCurveCurve(wall), 0)), VectorUtils.GetVectorOfCurve(LocationUtils.GetLocationCurveCurve(wall)));
                // The Z of the location curve's start is the base height used in every test below.
                double startZ = CurveUtils.GetEndPoint(LocationUtils.GetLocationCurveCurve(wall), 0).Z;
                foreach (Curve curve in profile)
                {
                    // A curve counts as rising when at least one of its ends is at or above the
                    // base height; curves entirely below it go straight to the bottom set.
                    if (CurveUtils.GetEndPoint(curve, 0).Z >= startZ || CurveUtils.GetEndPoint(curve, 1).Z >= startZ)
                    {
                        if (!IntersectionUtils.IsCurvesIntersectingInAnyWay(curve, baseLine))
                        {
                            // A curve that never meets the base line counts as top. For example,
                            // the horizontal upper edge of a wall 3 high based at Z 0.
                            topCurvesList.Add(curve);
                        }
                        else if (IntersectionUtils.IsCurvesIntersectingInSubsetOrEqual(curve, baseLine))
                        {
                            // A curve lying along the base line, such as the bottom edge at Z 0,
                            // belongs to the bottom set.
                            profileBottomCurves.Append(curve);
                        }
                        else if (CurveUtils.GetEndPoint(curve, 0).Z <= startZ && CurveUtils.GetEndPoint(curve, 1).Z <= startZ)
                        {
                            // The outer test has already required one end to be at or above the
                            // base, so both ends at or below it means one end sits exactly at
                            // startZ. Such a curve touches the base line and dips below it.
                            profileBottomCurves.Append(curve);
                        }
                        else
                        {
                            // What is left touches the base line and rises above it. For example,
                            // a vertical end edge from Z 0 to Z 3.
                            profileSideCurves.Append(curve);
                        }
                    }
                    else
                    {
                        profileBottomCurves.Append(curve);
                    }
                }
            }
            catch { }
            return topCurvesList;
        }

        /// <summary>
        /// Returns the tessellation points that share the highest Z in the profile. The result is
        /// empty for a null or empty profile, and curves that fail to tessellate are skipped.
        /// </summary>
        public static List<XYZ> GetMaxZProfilePoints(CurveArray profile)
        {
            List<XYZ> profileMaxZPoints = new List<XYZ>();
            try
            {
                // Heights are compared exactly, so 3.0 and 3.0000001 count as different levels,
                // and corners shared by adjacent curves appear once per curve.
                double zMax = double.MinValue;
                Dictionary<double, List<XYZ>> zValTopPointsDict = new Dictionary<double, List<XYZ>>();
                if (profile != null)
                {
                    foreach (Curve curve in profile)
                    {
                        if (curve != null)
                        {
                            try
                            {
                                IList<XYZ> points = curve.Tessellate();
                                foreach (XYZ p in points)
                                {
                                    if (p != null)
                                    {
                                        if (p.Z > zMax)
                                        {
                                            zMax = p.Z;
                                            // A new key is added only when Z exceeds every earlier
                                            // height, so Add never meets an existing key. For
                                            // example, Z values 1, 3, 2, 3 produce keys 1 and 3,
                                            // and key 3 holds two points.
                                            zValTopPointsDict.Add(p.Z, new List<XYZ>() { p });
                                        }
                                        else if (p.Z == zMax)
                                        {
                                            // Reached only when p.Z equals zMax, whose key was
                                            // added when zMax was set, so the lookup finds it.
                                            zValTopPointsDict[p.Z].Add(p);
                                        }
                                    }
                                }
                            }
                            catch { }
                        }
                    }
                    if (zValTopPointsDict.Count > 0)
                    {
                        // The entry added last is the one for the highest Z; Last() takes it from
                        // the dictionary's enumeration.
                        KeyValuePair<double, List<XYZ>> pair = zValTopPointsDict.Last();
                        return pair.Value;
                    }
                }
            }
            catch { }

            return profileMaxZPoints;
        }      

        /// <summary>
        /// Merges consecutive collinear line segments and returns true only when exactly four
        /// curves remain. The output array is filled even when the result is false, and the ref
        /// argument is never reassigned.
        /// </summary>
        public static bool IsCurveArrayRectangleAndJoinSegments(ref CurveArray posssibleCurveArray, out CurveArray rectangularCurveArr)
        {
            rectangularCurveArr = new CurveArray();
            // Arrays with fewer than three curves, or null arrays, give an empty output and false.
            if (posssibleCurveArray != null && posssibleCurveArray.Size > 2)
            {
                List<Line> lines = new List<Line>();
                foreach (Curve c in posssibleCurveArray)
                {
                    if (c != null)
                    {
                        Line l = null;
                        try
                        {
                            // The cast throws for arcs and other curve types; those are skipped,
                            // so they never appear in the output.
                            l = (Line)c;
                        }
                        catch { }
                        if (l != null)
                        {
                            lines.Add(l);
                        }
                    }
                }

                // With fewer than four straight lines, nothing is merged and the output stays
                // empty.
                if (lines.Count >= 4)
                {
                    ProceedLinesData data = new ProceedLinesData(lines);

                    // ProceedLinesData.GetLinesContinuos groups the lines; each group is merged
                    // independently.
                    List<List<Curve>> continuosListOfList = data.GetLinesContinuos(); 

                    foreach(List<Curve> continuosList in continuosListOfList)
                    {
                        Curve prevCurve = null;

                        foreach (Curve curve in continuosList)
                        {
                            if (prevCurve == null)
                            {
                                prevCurve = curve;
                                continue;
                            }
                            
                            // Merging requires the previous segment's end to coincide with the
                            // next segment's start.
                            if (CurveUtils.GetEndPoint(prevCurve, 1).IsAlmostEqualTo(CurveUtils.GetEndPoint(curve, 0)))
                            {
                                XYZ xyzcurve = VectorUtils.GetVectorOfCurve(curve);
                                XYZ prevxyz = VectorUtils.GetVectorOfCurve(prevCurve);
                                if (xyzcurve != null && prevxyz != null && xyzcurve.IsAlmostEqualTo(prevxyz))
                                {
                                    // Collinear, same-direction neighbours become a single line
                                    // from the first start to the last end. For example,
                                    // (0,0)-(2.5,0) followed by (2.5,0)-(5,0) becomes (0,0)-(5,0).
                                    prevCurve = LineUtils.NewLine(CurveUtils.GetEndPoint(prevCurve, 0), CurveUtils.GetEndPoint(curve, 1), true);
                                }                                
                                else
                                {
                                    // A change of direction closes the current segment and starts
                                    // a new one.
                                    rectangularCurveArr.Append(prevCurve);
                                    prevCurve = curve;
                                }
                            }
                            else
                            {
                                // A gap between segments also closes the current one, even if the
                                // two are collinear.
                                rectangularCurveArr.Append(prevCurve);
                                prevCurve = curve;
                            }
                        }

                        // The segment still open at the end of a group is emitted. The first and
                        // last segments of a group are never merged with each other, even when
                        // they meet and are collinear.
                        if (prevCurve != null)
                            rectangularCurveArr.Append(prevCurve);
                    }
                }
            }

            // The count covers the merged curves of all groups combined, so two separate groups
            // giving two curves each would also return true.
            if (rectangularCurveArr.Size == 4)
                return true;

            return false;
        }
    }
}
