/*
 * Builds per-layer descriptions of the compound structure of walls, floors, ceilings and roofs,
 * each with a center curve placed at that layer's position across the host's thickness, and picks
 * the core structure layer from them. The GetAllLayers overloads dispatch by host type. The wall
 * path walks the layers from the Orientation side inward with a running offset, and places layers
 * that share a vertically split band inside the previous layer's band. The core-layer, core-curve
 * and validation helpers all filter the output of GetAllLayers. The static IsFramingTool flag,
 * when set, makes the non-curtain wall and wall-type paths add two virtual finish layers around
 * the list. BindLayersWithParts then assigns Part elements to the resulting layers by geometry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using MeldaBex.ElementUtils;
using MeldaBex.Utilities;
using MeldaBex.DebugUtilities;
using MeldaBex.ElementExtentions;
using MeldaBex.Geometry;

namespace MeldaBex.Revit.Extentions.Calculate.Profile
{
    /// <summary>
    /// Compound structure layers utilities.
    /// </summary>
    public static class HostObjectProfileUtilities
    {
        /// <summary>
        /// Read only by IsAdditionalVirtualExternalLayerNeeded, which also requires an exterior or
        /// interior wall type; the layer builders in this class do not consult it.
        /// </summary>
        public static bool AddVirtualExternalLayerToFrameHostLink = false;

        /// <summary>
        /// Read only by IsAdditionalVirtualInternalLayerNeeded, under the same wall-type condition.
        /// </summary>
        public static bool AddVirtualExternalLayersFroInteriorWallsToFrameHostLink = false;

        /// <summary>
        /// When true, AddAdditionalLayer adds an exterior and an interior virtual layer around the
        /// layer list of non-curtain walls and of wall types; when false, those lists come back
        /// with only the real layers.
        /// </summary>
        public static bool IsFramingTool = false;

        /// <summary>
        /// Gets the core layer of Host
        /// </summary>
        /// <param name="host"></param>
        /// <returns></returns>
        public static CompoundStructureLayerInfo GetCoreLayer(HostObject host, bool takeFirstIfMany = false)
        {
            // Exceptions from the layer lookup are swallowed, so a failure and the lack of a
            // unique structure layer both end in null.
            try
            {
                List<CompoundStructureLayerInfo> allCoreLayers = GetCoreLayers(host);
                if (allCoreLayers != null && allCoreLayers.Count > 0)
                {
                    // Only layers whose function is Structure qualify; other core layers, such as
                    // substrate, are ignored here.
                    List<CompoundStructureLayerInfo> structurLayers = allCoreLayers.FindAll(x => x.Layer.Function == MaterialFunctionAssignment.Structure);
                    // Several structure layers in the core are ambiguous. By default they give
                    // null; with takeFirstIfMany the one listed first wins. For example, two core
                    // structure layers give null unless the flag is set.
                    if (structurLayers.Count == 1 || (takeFirstIfMany && structurLayers.Count > 0))
                    {
                        return structurLayers[0];
                    }
                }
            }
            catch
            {
            }
            return null;
        }


        /// <summary>
        /// Get all core layers of host.
        /// </summary>
        /// <param name="host"></param>
        /// <returns></returns>
        public static List<CompoundStructureLayerInfo> GetCoreLayers(HostObject host)
        {
            List<CompoundStructureLayerInfo> res = new List<CompoundStructureLayerInfo>();
            try
            {
                // Roofs and any other host kind fall through to the empty list, although
                // GetAllLayers does handle RoofBase.
                if (host is Wall)
                {
                    return GetCoreLayers(host as Wall);
                }
                else if (host is CeilingAndFloor)
                {
                    return GetCoreLayers(host as CeilingAndFloor);
                }
            }
            catch { }
            return res;
        }

        public static List<CompoundStructureLayerInfo> GetCoreLayers(Wall wall)
        {
            List<CompoundStructureLayerInfo> resLayers = new List<CompoundStructureLayerInfo>();
            try
            {
                List<CompoundStructureLayerInfo> allLayers = GetAllLayers(wall);
                if (allLayers != null && allLayers.Count > 0)
                {
                    foreach (var l in allLayers)
                    {
                        // The IsInCoreBoundary flag is read from each layer info, and the order
                        // from GetAllLayers is kept.
                        if (l.IsInCoreBoundary)
                            resLayers.Add(l);
                    }
                }

            }
            catch { }
            return resLayers;
        }

        public static List<CompoundStructureLayerInfo> GetCoreLayers(CeilingAndFloor floor)
        {
            List<CompoundStructureLayerInfo> resLayers = new List<CompoundStructureLayerInfo>();
            try
            {
                List<CompoundStructureLayerInfo> allLayers = GetAllLayers(floor);
                if (allLayers != null && allLayers.Count > 0)
                {
                    foreach (var l in allLayers)
                    {
                        if (l.IsInCoreBoundary)
                            resLayers.Add(l);
                    }
                }

            }
            catch { }
            return resLayers;
        }

        /// <summary>
        /// Get all layers of host.
        /// </summary>
        /// <param name="host"></param>
        /// <returns></returns>
        public static List<CompoundStructureLayerInfo> GetAllLayersOfElement(Element host)
        {
            List<CompoundStructureLayerInfo> res = new List<CompoundStructureLayerInfo>();
            try
            {
                // Elements that are not hosts get an empty list rather than null.
                if (host is HostObject)
                {
                    return GetAllLayers(host as HostObject);
                }
            }
            catch { }
            return res;
        }

        /// <summary>
        /// Get all layers of host.
        /// </summary>
        /// <param name="host"></param>
        /// <returns></returns>
        public static List<CompoundStructureLayerInfo> GetAllLayers(HostObject host)
        {
            List<CompoundStructureLayerInfo> res = new List<CompoundStructureLayerInfo>();
            try
            {
                // Dispatch is on the runtime type. A host that is none of these three kinds, or a
                // failure inside an overload, yields an empty list.
                if (host is Wall)
                {
                    return GetAllLayers(host as Wall);
                }
                else if (host is CeilingAndFloor)
                {
                    return GetAllLayers(host as CeilingAndFloor);
                }
                else if (host is RoofBase)
                {
                    return GetAllLayers(host as RoofBase);
                }
            }
            catch { }
            return res;
        }

        public static List<CompoundStructureLayerInfo> GetAllLayers(Wall wall)
        {
            List<CompoundStructureLayerInfo> resLayers = new List<CompoundStructureLayerInfo>();
            try
            {
                // Curtain walls have no layer stack to walk, so the dummy list from
                // CompoundStructureLayerInfo is returned and the virtual-layer step below never
                // runs.
                if (HostObjectUtilities.IsCurtainWall(wall))
                {
                    return CompoundStructureLayerInfo.GetDummyCurtainWallCompoundStructureLayerInfo(wall.WallType, wall);
                }
                CompoundStructure wallCs = wall.WallType.GetCompoundStructure();
                // A wall type without a compound structure yields an empty list.
                if (wallCs != null)
                {
                    bool coreBegins = false;
                    // The flag stays true for layers before the core and for the core layers
                    // themselves. It turns false for every non-core layer after the first core
                    // layer: finish, core, core, finish gives true, true, true, false.
                    bool isExternalStructureLayer = true;

                    var layers = wallCs.GetLayers();
                    // Sum of the widths of the bands already passed, measured from the face on the
                    // Orientation side.
                    double offset = 0;
                    // Width of the layer whose band the running offset last moved past.
                    double bandWidth = 0;
                    if (layers != null)
                    {
                        int index = 0;
                        // Serves as the reference direction for CreateOffset on arc walls, and in
                        // the test that picks the side of an arc offset.
                        var hostbottomtopdir = HostObjectUtilities.GetHostObjectBottomToTopVector(wall);
                        var lc = LocationUtils.GetLocationCurveCurve(wall);
                        // Holds an entry only for layers that share a vertically split band with
                        // the layer before them.
                        var layerId_verticalToPrevious = LayerIdIsVerticalyCompoundToPrevious(wallCs, layers);
                        foreach (var l in layers)
                        {
                            bool isCore = false;
                            if (wallCs.IsCoreLayer(l.LayerId))
                            {
                                isCore = true;
                                coreBegins = true;
                            }
                            else if (coreBegins)
                                isExternalStructureLayer = false;
                            else
                                isExternalStructureLayer = true;

                            var regions = wallCs.GetRegionsAssociatedToLayer(l.LayerId);

                            List<int> regIds = regions.ToList();
                            bool layerIsVerticalyCompoundToPrevious = layerId_verticalToPrevious.ContainsKey(l.LayerId) && layerId_verticalToPrevious[l.LayerId];

                            double layerThickness = l.Width;
                            // Signed distance from the location curve, taken as the mid-line of
                            // wall.Width, to the layer centre along Orientation. For a wall width
                            // of 0.8 and layers of 0.1, 0.5 and 0.2, the values are 0.35, 0.05 and
                            // -0.3. The first layer therefore lies toward Orientation and the last
                            // lies on the opposite side.
                            double moveOffset = -layerThickness * 0.5 - offset + (wall.Width / 2.0);
                            // A layer that sits beside the previous one in a vertical split shares
                            // its band, so the offset is taken back by that band's width.
                            if (layerIsVerticalyCompoundToPrevious)
                            {
                                // Example: with layer A of 0.1 and a flagged layer B of 0.2,
                                // offset and bandWidth are both 0.1 when B is reached. B then gets
                                // -0.1 - 0 + 0.4 = 0.3 on a 0.8 wall and starts at the same outer
                                // face as A.
                                moveOffset = -layerThickness * 0.5 - (offset - bandWidth) + (wall.Width / 2.0);
                            }

                            // Straight walls are shifted by this vector at both ends, which keeps
                            // the line's direction and length.
                            XYZ moveVec = wall.Orientation * moveOffset;
                            Curve off = null;
                            // Any location curve that is not a Line goes through the arc branch.
                            if (lc is Line)
                            {

                                off = LineUtils.NewLineBound(CurveUtils.GetEndPoint(lc, 0) + moveVec, CurveUtils.GetEndPoint(lc, 1) + moveVec);
                            }
                            else
                            {
                                // For arcs, the side of CreateOffset follows the tangent and the
                                // reference vector, not Orientation. The sign is flipped when
                                // tangent × bottom-to-top does not point to the host-normal side,
                                // which ties the offset's side to the host normal.
                                var arcTangentAtMiddle = CurveUtils.GetArcTangetVectorAtPoint(lc as Arc, CurveUtils.GetMiddlePointOfCurve(lc));

                                bool posOffset = VectorUtils.IsVectorPointingToSide(arcTangentAtMiddle.CrossProduct(hostbottomtopdir), HostObjectUtilities.GetHostObjectNormal(wall), 0);
                                if (!posOffset)
                                {
                                    moveOffset = -moveOffset;
                                }

                                off = lc.CreateOffset(moveOffset, hostbottomtopdir);
                            }

                            // The third argument is the whole wall width, and the fourth is the
                            // offset before this layer rather than its centre.
                            resLayers.Add(new CompoundStructureLayerInfo(l, off, wall.Width, offset, isCore, isExternalStructureLayer));
                            resLayers.Last().LayerIndex = index++;
                            // For a layer that shares the previous band, offset and bandWidth keep
                            // the values set by the band's first layer, so the next layer is
                            // placed after that band.
                            if (!layerIsVerticalyCompoundToPrevious)
                            {
                                offset += layerThickness;
                                bandWidth = layerThickness;
                            }
                        }

                        // Runs only after every real layer has its index, because it renumbers
                        // them.
                        AddAdditionalLayer(ref resLayers, wall.WallType, wall, lc, hostbottomtopdir);
                    }
                }

            }
            catch { }
            // A failure partway through the loop still returns the layers built up to that point.
            return resLayers;
        }

        /// <summary>
        /// Only when IsFramingTool is set, it changes the list in place: it adds a virtual exterior
        /// layer at index 0 and a virtual interior layer at the end. Both use function Finish2 and
        /// the dummy material ids from CompoundStructureLayerInfo.
        /// </summary>
        private static void AddAdditionalLayer(ref List<CompoundStructureLayerInfo> allLayers, HostObjAttributes hostType, Wall wall, Autodesk.Revit.DB.Curve wallLc, XYZ bottomToTop)
        {
            if (IsFramingTool)
            {
                // The type width is the fallback for both sides. Without a wall instance it stays
                // in use and both curves remain null.
                double extWidth = (hostType as WallType).Width;
                double intWidth = extWidth;
                CompoundStructureLayer eLayer = new CompoundStructureLayer(extWidth, MaterialFunctionAssignment.Finish2, new ElementId(CompoundStructureLayerInfo.DummyExternalLayersMaterialIds[0]));
                CompoundStructureLayer iLayer = new CompoundStructureLayer(extWidth, MaterialFunctionAssignment.Finish2, new ElementId(CompoundStructureLayerInfo.DummyExternalLayersMaterialIds[1]));

                Curve extLc = null;
                Curve intLc = null;

                if (wall != null)
                {
                    extWidth = wall.Width;
                    intWidth = wall.Width;
                    // The callback can replace the width on either side, and its result sets both
                    // the layer width and how far that curve is pushed out.
                    if (CompoundStructureLayerInfo.GetLayerWidthForCurtainWallCallback != null)
                    {
                        extWidth = CompoundStructureLayerInfo.GetLayerWidthForCurtainWallCallback.Invoke(wall, new CompoundStructureLayerInfo(eLayer, null, extWidth, 0, false, true));
                        intWidth = CompoundStructureLayerInfo.GetLayerWidthForCurtainWallCallback.Invoke(wall, new CompoundStructureLayerInfo(iLayer, null, intWidth, 0, false, false));
                    }
                    eLayer = new CompoundStructureLayer(extWidth, MaterialFunctionAssignment.Finish2, new ElementId(CompoundStructureLayerInfo.DummyExternalLayersMaterialIds[0]));
                    iLayer = new CompoundStructureLayer(intWidth, MaterialFunctionAssignment.Finish2, new ElementId(CompoundStructureLayerInfo.DummyExternalLayersMaterialIds[1]));
                    if (wallLc is Line)
                    {

                        // Each virtual layer sits just outside the wall, with its centre half the
                        // wall width plus half its own width from the location curve. For example,
                        // a 0.8 wall with a 0.3 exterior width gives 0.55 along Orientation; the
                        // interior layer goes the same way along the negated Orientation.
                        XYZ extMove = wall.Orientation * ((wall.Width / 2.0) + (extWidth / 2.0));
                        XYZ intMove = wall.Orientation.Negate() * ((wall.Width / 2.0) + (intWidth / 2.0));
                        extLc = LineUtils.NewLineBound(CurveUtils.GetEndPoint(wallLc, 0) + extMove, CurveUtils.GetEndPoint(wallLc, 1) + extMove);
                        intLc = LineUtils.NewLineBound(CurveUtils.GetEndPoint(wallLc, 0) + intMove, CurveUtils.GetEndPoint(wallLc, 1) + intMove);
                    }
                    else
                    {
                        double extDistOffset = (wall.Width / 2.0) + (extWidth / 2.0);
                        double intDistOffset = (wall.Width / 2.0) + (intWidth / 2.0);

                        XYZ middlePoint = CurveUtils.GetMiddlePointOfCurve(wallLc);
                        XYZ arcTangetVectorAtMiddle = CurveUtils.GetArcTangetVectorAtPoint(wallLc as Arc, middlePoint);
                        bool posOffset = VectorUtils.IsVectorPointingToSide(arcTangetVectorAtMiddle.CrossProduct(bottomToTop), HostObjectUtilities.GetHostObjectNormal(wall), 0);
                        // Exactly one of the two distances is negated, so the two arc offsets lie
                        // on opposite sides of the location curve. Which one is negated follows
                        // the same tangent test used for the real layers.
                        if (!posOffset)
                        {
                            extDistOffset = -extDistOffset;
                        }
                        else
                        {
                            intDistOffset = -intDistOffset;
                        }
                        extLc = wallLc.CreateOffset(extDistOffset, bottomToTop);
                        intLc = wallLc.CreateOffset(intDistOffset, bottomToTop);
                    }

                }

                // Both virtual layers record an offset of 0, and only the exterior one is flagged
                // as external.
                CompoundStructureLayerInfo extL = new CompoundStructureLayerInfo(eLayer, extLc, extWidth, 0, false, true);
                extL.LayerIndex = 0;
                CompoundStructureLayerInfo intL = new CompoundStructureLayerInfo(iLayer, intLc, intWidth, 0, false, false);
                // The order matters. The interior layer is appended first with index Count, then
                // every index, its own included, goes up by one, and then the exterior layer is
                // inserted with index 0. For example, indices 0, 1, 2 become 0 for the exterior
                // layer, then 1, 2, 3, then 4 for the interior layer.
                intL.LayerIndex = allLayers.Count;
                allLayers.Add(intL);
                allLayers.ForEach(x => x.LayerIndex = x.LayerIndex + 1);
                allLayers.Insert(0, extL);
            }
        }

        public static bool IsAdditionalVirtualLayersNeeded(HostObjAttributes hostType)
        {
            // Both tests require an exterior or interior wall type and differ only in which static
            // flag they read.
            return IsAdditionalVirtualExternalLayerNeeded(hostType) || IsAdditionalVirtualInternalLayerNeeded(hostType);
        }

        public static bool IsAdditionalVirtualExternalLayerNeeded(HostObjAttributes hostType)
        {
            return (HostObjectUtilities.IsExteriorWallType(hostType) || HostObjectUtilities.IsInteriorWallType(hostType)) && AddVirtualExternalLayerToFrameHostLink;
        }

        public static bool IsAdditionalVirtualInternalLayerNeeded(HostObjAttributes hostType)
        {
            return (HostObjectUtilities.IsExteriorWallType(hostType) || HostObjectUtilities.IsInteriorWallType(hostType)) && AddVirtualExternalLayersFroInteriorWallsToFrameHostLink;
        }

        /// <summary>
        /// Returns the ids of layers whose regions lie in a vertically split part of the structure
        /// directly after another such layer. Every stored value is true, and all other layers have
        /// no key.
        /// </summary>
        private static Dictionary<int, bool> LayerIdIsVerticalyCompoundToPrevious(CompoundStructure cs, IList<CompoundStructureLayer> csLayers)
        {
            Dictionary<int, bool> res = new Dictionary<int, bool>();
            try
            {
                List<List<int>> splitRegionIds = new List<List<int>>();
                // Only vertical segments are kept. A vertical segment with more than one adjacent
                // region marks a split, and the regions on its sides are collected as one group.
                var verticalSementIds = cs.GetSegmentIds().ToList();
                verticalSementIds.RemoveAll(x => cs.GetSegmentOrientation(x) != RectangularGridSegmentOrientation.Vertical);
                foreach (var s in verticalSementIds)
                {
                    var allRegionIds = cs.GetAdjacentRegions(s).ToList();
                    if (allRegionIds.Count > 1)
                        splitRegionIds.Add(allRegionIds);
                }
                splitRegionIds = splitRegionIds.Distinct().ToList();

                Dictionary<int, bool> done = new Dictionary<int, bool>();
                CompoundStructureLayer previous = null;
                // done records, per layer id, whether the layer touched a split region, so the
                // next layer can check its predecessor. Example: with layers A, B and C where B
                // and C touch split regions, A is false. B is true but not added because A is
                // false, and C is true and added because B is true.
                foreach (var l in csLayers)
                {
                    foreach (var verticalRegionId in cs.GetRegionsAssociatedToLayer(l.LayerId).ToList())
                    {
                        if (splitRegionIds.Any(x => x.Contains(verticalRegionId)))
                        {
                            done.Add(l.LayerId, true);
                            // The first split layer of a run keeps its own band, and only the
                            // layers that follow a split layer are mapped.
                            if (previous == null || !done[previous.LayerId])
                                break;

                            res.Add(l.LayerId, true);
                            break;
                        }
                    }
                    if (!done.ContainsKey(l.LayerId))
                        done.Add(l.LayerId, false);
                    previous = l;
                }
            }
            catch
            {
            }

            // Any exception ends the scan and returns the entries collected so far.
            return res;
        }

        public static List<CompoundStructureLayerInfo> GetAllLayers(CeilingAndFloor floor)
        {
            List<CompoundStructureLayerInfo> resLayers = new List<CompoundStructureLayerInfo>();
            try
            {
                HostObjAttributes floorType = HostObjectUtilities.GetHostObjectType(floor);
                CompoundStructure floorCs = floorType.GetCompoundStructure();
                if (floorCs != null)
                {
                    bool coreBegins = false;
                    bool isExternalStructureLayer = true;
                    bool isCore = false;

                    var layers = floorCs.GetLayers();
                    double offset = 0;
                    if (layers != null)
                    {
                        // The origin is moved half the thickness against the normal to the
                        // mid-plane. A line of 20 units along the framing direction through that
                        // point then serves as the reference for every layer.
                        XYZ org = HostObjectUtilities.GetHostObjectOrigin(floor);
                        XYZ normal = HostObjectUtilities.GetHostObjectNormal(floor);
                        // The thickness is used both for centring and as the width stored on each
                        // layer info.
                        double thickness = CompoundStructureLayerUtils.GetThicknessFromLayers(floorType);
                        XYZ dir = HostObjectUtilities.GetHostObjectStartToEndDirectionFraming(floor);

                        org = org + normal.Negate() * (thickness / 2.0);
                        Curve lc = LineUtils.NewLineBound(org + dir * -10, org + dir * 10);
                        int index = 0;
                        foreach (var l in layers)
                        {
                            // isCore is reset for each layer, and the external flag follows the
                            // same before-and-after-core rule as for walls.
                            isCore = false;
                            if (floorCs.IsCoreLayer(l.LayerId))
                            {
                                isCore = true;
                                coreBegins = true;
                            }
                            else if (coreBegins)
                                isExternalStructureLayer = false;
                            else
                                isExternalStructureLayer = true;

                            double width = l.Width;
                            // Example: with a thickness of 0.5 and layers of 0.2 and 0.3, the
                            // values are 0.15 and -0.1 from the mid-plane. That is 0.1 and 0.35
                            // below the origin, so the layers stack from the origin face against
                            // the normal.
                            double val = (-width * 0.5) - offset + thickness / 2.0;
                            XYZ move = normal * val;
                            Curve lcMoved = LineUtils.NewLineBound(CurveUtils.GetEndPoint(lc, 0) + move, CurveUtils.GetEndPoint(lc, 1) + move);
                            // Unlike the wall path, the stored width is the host thickness, and no
                            // virtual layers are added.
                            resLayers.Add(new CompoundStructureLayerInfo(l, lcMoved, thickness, offset, isCore, isExternalStructureLayer));
                            resLayers.Last().LayerIndex = index++;
                            offset += width;
                        }
                    }
                }

            }
            catch { }
            return resLayers;
        }

        public static List<CompoundStructureLayerInfo> GetAllLayers(RoofBase roofBase)
        {
            List<CompoundStructureLayerInfo> resLayers = new List<CompoundStructureLayerInfo>();
            try
            {
                HostObjAttributes roofType = HostObjectUtilities.GetHostObjectType(roofBase);
                CompoundStructure roofCs = roofType.GetCompoundStructure();
                if (roofCs != null)
                {
                    bool coreBegins = false;
                    bool isExternalStructureLayer = true;
                    bool isCore = false;
                    var layers = roofCs.GetLayers();
                    double offset = 0;
                    if (layers != null)
                    {
                        XYZ org = HostObjectUtilities.GetHostObjectOrigin(roofBase);
                        XYZ normal = HostObjectUtilities.GetHostObjectNormal(roofBase);
                        double thickness = CompoundStructureLayerUtils.GetThicknessFromLayers(roofType);
                        XYZ dir = HostObjectUtilities.GetHostObjectStartToEndDirectionFraming(roofBase);
                        // Uses the same mid-plane shift and 20-unit reference line as the floor
                        // path.
                        org = org + normal.Negate() * (thickness / 2.0);

                        Curve lc = LineUtils.NewLineBound(org + dir * -10, org + dir * 10);
                        foreach (var l in layers)
                        {
                            isCore = false;
                            if (roofCs.IsCoreLayer(l.LayerId))
                            {
                                isCore = true;
                                coreBegins = true;
                            }
                            else if (coreBegins)
                                isExternalStructureLayer = false;
                            else
                                isExternalStructureLayer = true;

                            double width = l.Width;
                            double val = (-width * 0.5) - offset + thickness / 2.0;
                            XYZ move = normal * val;
                            Curve lcMoved = LineUtils.NewLineBound(CurveUtils.GetEndPoint(lc, 0) + move, CurveUtils.GetEndPoint(lc, 1) + move);
                            // No LayerIndex is assigned on this path, so each entry keeps the
                            // value the constructor gives it.
                            resLayers.Add(new CompoundStructureLayerInfo(l, lcMoved, thickness, offset, isCore, isExternalStructureLayer));
                            offset += width;
                        }
                    }
                }

            }
            catch { }
            return resLayers;
        }

        /// <summary>
        /// Type-only variant: with no instance geometry, the curves are null, the stored width is
        /// 0, and only the running offset before each layer is recorded.
        /// </summary>
        public static List<CompoundStructureLayerInfo> GetAllLayers(HostObjAttributes hostType)
        {
            List<CompoundStructureLayerInfo> resLayers = new List<CompoundStructureLayerInfo>();
            try
            {
                // Curtain wall types return the dummy list built without a wall instance.
                if (HostObjectUtilities.IsCurtainWall(hostType))
                {
                    return CompoundStructureLayerInfo.GetDummyCurtainWallCompoundStructureLayerInfo(hostType as WallType, null);
                }
                CompoundStructure wallCs = hostType.GetCompoundStructure();
                if (wallCs != null)
                {
                    bool coreBegins = false;
                    bool isExternalStructureLayer = true;

                    var layers = wallCs.GetLayers();
                    if (layers != null)
                    {
                        int index = 0;
                        bool isCore = false;
                        double offset = 0;
                        foreach (var l in layers)
                        {
                            isCore = false;
                            if (wallCs.IsCoreLayer(l.LayerId))
                            {
                                isCore = true;
                                coreBegins = true;
                            }
                            else if (coreBegins)
                                isExternalStructureLayer = false;
                            else
                                isExternalStructureLayer = true;

                            resLayers.Add(new CompoundStructureLayerInfo(l, null, 0, offset, isCore, isExternalStructureLayer));
                            resLayers.Last().LayerIndex = index++;
                            offset += l.Width;
                        }
                        // With a null wall, the virtual layers take the type width and get no
                        // curves.
                        AddAdditionalLayer(ref resLayers, hostType, null, null, null);
                    }
                }

            }
            catch { }
            return resLayers;
        }

        public static Curve GetCoreLayerCurve(HostObject host)
        {
            double width = 0;
            return GetCoreLayerCurve(host, out width);
        }

        public static Curve GetCoreLayerCurve(HostObject host, out double width)
        {
            width = 0;
            bool isCoreStructure = false;
            return GetCoreLayerCurve(host, out width, out isCoreStructure);
        }

        public static Curve GetCoreLayerCurve(HostObject host, out double width, out bool isCoreStructure)
        {
            isCoreStructure = false;
            width = 0;
            try
            {
                // GetCoreLayer is called without takeFirstIfMany. Several structure layers, or
                // none, therefore leave width at 0, isCoreStructure false and the curve null.
                CompoundStructureLayerInfo coreLayer = GetCoreLayer(host);
                if (coreLayer != null)
                {
                    width = coreLayer.Layer.Width;
                    isCoreStructure = true;
                    return coreLayer.CenterCurve;
                }
            }
            catch { }
            return null;
        }

        public static bool ValidateCoreLayers(Wall wall, out string message)
        {
            message = "";
            try
            {
                // Returns true only when the core holds exactly one Structure layer, the same rule
                // GetCoreLayer applies by default. Every other outcome sets a message that
                // explains it.
                List<CompoundStructureLayerInfo> coreLayers = GetCoreLayers(wall);
                if (coreLayers != null && coreLayers.Count > 0)
                {
                    List<CompoundStructureLayerInfo> structurLayers = coreLayers.FindAll(x => x.Layer.Function == MaterialFunctionAssignment.Structure);
                    if (structurLayers != null && structurLayers.Count > 0)
                    {
                        if (structurLayers.Count == 1)
                        {
                            return true;
                        }
                        else
                        {
                            message = "Found more than 1  structure layer in core boundary of wall.";
                        }
                    }
                    else
                    {
                        message = "No structure layer found in core boundary of wall.";
                    }
                }
                else
                {
                    message = "Wall has no core layers.";
                }
            }
            catch { }
            // Exceptions also land here, returning false, and the message may still be empty.
            return false;
        }

        public static List<Tuple<CompoundStructureLayerInfo, List<Part>>> BindLayersWithParts(Document doc, List<CompoundStructureLayerInfo> allLayers, List<Part> parts, XYZ frameHostBottomToTopDirection)
        {
            List<Tuple<CompoundStructureLayerInfo, List<Part>>> res = new List<Tuple<CompoundStructureLayerInfo, List<Part>>>();
            try
            {
                // A single arc center curve switches every layer to the cylindrical-face test;
                // otherwise all layers use the planar distance test.
                bool curveBasedHost = (allLayers != null && allLayers.Any(x => x != null && x.CenterCurve is Arc));
                List<Tuple<Part, XYZ>> partFaceCenters = new List<Tuple<Part, XYZ>>();
                foreach (var p in parts)
                {
                    // Only the first solid of each part supplies its centroid, and parts without
                    // solids are left out of the planar test.
                    List<Solid> solids = SolidUtilities.GetSolids(p, true);
                    if (solids != null && solids.Count > 0)
                    {
                        partFaceCenters.Add(new Tuple<Part, XYZ>(p, solids[0].ComputeCentroid()));
                    }
                }

                if (curveBasedHost)
                {
                    foreach (CompoundStructureLayerInfo layer in allLayers)
                    {
                        // Each layer gets a tuple even when no part binds to it, so the result
                        // holds one entry per layer in input order.
                        Tuple<CompoundStructureLayerInfo, List<Part>> tuple = new Tuple<CompoundStructureLayerInfo, List<Part>>(layer, new List<Part>());
                        CylindricalFace face = HostObjectUtilities.GetCylindricalFaceOnArc(layer.CenterCurve as Arc);
                        if (face != null)
                        {
                            foreach (Part part in parts)
                            {
                                foreach (Curve curve in MeldaBex.ElementUtils.GeometryUtils.EdgeExtensionUtils.GetEdgesAsCurves(part))
                                {
                                    // A part binds as soon as any of its edges meets the layer's
                                    // cylindrical face, and its remaining edges are skipped. The
                                    // same part can bind to several layers.
                                    List<XYZ> intersections = IntersectionUtils.GetIntersections(curve, face);
                                    if (intersections != null && intersections.Any())
                                    {
                                        tuple.Item2.Add(part);
                                        break;
                                    }
                                }
                            }
                        }
                        res.Add(tuple);
                    }

                }
                else
                {

                    foreach (CompoundStructureLayerInfo layer in allLayers)
                    {
                        // The plane is built from the bottom-to-top direction and the start point
                        // of the layer curve, and part centroids are projected onto it before the
                        // distance is measured.
                        Plane plane = PlaneUtils.NewPlane(frameHostBottomToTopDirection, CurveUtils.GetEndPoint(layer.CenterCurve, 0));
                        Tuple<CompoundStructureLayerInfo, List<Part>> tuple = new Tuple<CompoundStructureLayerInfo, List<Part>>(layer, new List<Part>());
                        foreach (Tuple<Part, XYZ> faceCenter in partFaceCenters)
                        {
                            XYZ projOnPlane = ProjectionUtils.PointProjectionOnPlane(plane, faceCenter.Item2);

                            if (projOnPlane != null)
                            {
                                XYZ proj_on_line = ProjectionUtils.GetPointProjected(LineUtils.MakeLineUnbound(layer.CenterCurve as Line), projOnPlane);
                                double dist = proj_on_line.DistanceTo(projOnPlane);
                                // The test against half the layer width is strict. For a width of
                                // 0.2, a centroid 0.08 from the layer line binds, and one exactly
                                // 0.1 away does not bind to this layer.
                                if ((dist) < (layer.Layer.Width) / 2.0)
                                {
                                    tuple.Item2.Add(faceCenter.Item1);
                                }
                            }

                        }
                        res.Add(tuple);
                    }
                }
            }
            catch { }
            // Any exception, such as a null parts list being iterated, returns the tuples built up
            // to that point.
            return res;
        }
    }
}
