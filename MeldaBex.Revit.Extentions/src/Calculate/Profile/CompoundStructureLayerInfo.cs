/*
 * Holds one layer of a wall's compound structure along with the curve through its middle, the wall
 * thickness and offsets, and builds a fixed eight-layer structure for curtain walls. Instance
 * members wrap a Revit CompoundStructureLayer: the face curves and the material name lookup both
 * read from it. The static factory offsets the wall's location curve along the wall normal, using
 * widths from a shared static callback, and tags each layer with a reserved negative material id
 * that the static predicates later recognise. Both callbacks are static and shared by every
 * caller, so they must be assigned before the factory runs if the layers are to get widths and
 * offset curves.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Autodesk.Revit.DB;
using MeldaBex.ElementUtils;
using MeldaBex.Geometry;

namespace MeldaBex.Revit.Extentions.Calculate.Profile
{
    public class CompoundStructureLayerInfo
    {
        /// <summary>
        /// Revit CompoundStructureLayer Object representaing CompoundStructureLayer in Revit
        /// </summary>
        private CompoundStructureLayer _layer;
        public string FrameLayerType = "";

        /// <summary>
        /// Line representing the curve of the CompoundStructureLayerInfo
        /// </summary>
        private Curve _centerCurve;

        /// <summary>
        /// Double representing the distance of center curve from non core side wall end
        /// </summary>
        private double _distanceFromExternalToCenter;

        /// <summary>
        /// Double representing the distance of center curve from core side wall end
        /// </summary>
        private double _distanceFromInternalToCenter;

        /// <summary>
        /// Double representing the width of wall
        /// </summary>
        private double _wallThickness;

        /// <summary>
        /// Boolean indicating whether the CompoundStructureLayerInfo is in core boundary or not
        /// </summary>
        private bool _IsInCoreBoundary;

        /// <summary>
        /// Boolean indicating whether the CompoundStructureLayerInfo is preCoreBoundary or not
        /// </summary>
        private Boolean _isPreCoreBoundary;

        /// <summary>
        /// Layer Index obtained by the Layer variable
        /// </summary>
        [XmlIgnore]
        public int LayerIndexByLayer
        {
            // An explicitly set LayerIndex wins. While it is still -1 and a Revit layer is
            // attached, the layer's LayerId is used instead. If reading LayerId throws, the
            // exception is swallowed and -1 is returned. Layers from the curtain wall factory
            // always have indices 0 to 7 set, so they never fall back to LayerId.
            get
            {
                try
                {
                    if (LayerIndex == -1 && _layer != null) return _layer.LayerId;
                }
                catch { }
                return this.LayerIndex;
            }
        }
        /// <summary>
        /// Integer representing Layer Index of the Layer
        /// </summary>
        [XmlIgnore]
        public int LayerIndex = -1;

        /// <summary>
        /// This function gets and sets the bool representing whether the CompoundStructureLayerInfo is in Core Boundary or not
        /// </summary>
        public bool IsInCoreBoundary
        {
            get
            {
                return _IsInCoreBoundary;
            }
            set
            {
                this._IsInCoreBoundary = value;
            }
        }

        /// <summary>
        /// This function gets and sets the bool representing whether the CompoundStructureLayerInfo lies on the exterior side of the core or not
        /// </summary>
        public bool IsExteriorFromCore
        {
            // Backed by the pre-core-boundary field. The curtain wall factory sets it true for
            // every layer except the structure layer, which is the only one marked as inside the
            // core boundary.
            get
            {
                return _isPreCoreBoundary;
            }
            set
            {
                this._isPreCoreBoundary = value;
            }
        }

        /// <summary>
        /// This function gets and sets the Revit CompoundStructureLayer Object representaing CompoundStructureLayer in Revit
        /// </summary>
        public CompoundStructureLayer Layer
        {
            get
            {
                return this._layer;
            }
            set
            {
                this._layer = value;
            }
        }

        /// <summary>
        /// This function gets and sets the Line representing the curve of the CompoundStructureLayerInfo
        /// </summary>
        public Curve CenterCurve
        {
            get
            {
                return this._centerCurve;
            }
            set
            {
                this._centerCurve = value;
            }
        }

        /// <summary>
        /// This function gets and sets the Double representing the width of wall
        /// </summary>
        public double WallThickness
        {
            get
            {
                return this._wallThickness;
            }
            set
            {
                this._wallThickness = value;
            }
        }

        /// <summary>
        /// This function gets and sets the Double representing the distance of center curve from non core side wall end
        /// </summary>
        public double DistanceFromExternalToCenter
        {
            get
            {
                return this._distanceFromExternalToCenter;
            }
            set
            {
                this._distanceFromExternalToCenter = value;
            }
        }

        /// <summary>
        /// This function gets and sets the Double representing the distance of center curve from core side wall end
        /// </summary>
        public double DistanceFromInternalToCenter
        {
            get
            {
                return this._distanceFromInternalToCenter;
            }
            set
            {
                this._distanceFromInternalToCenter = value;
            }
        }
        /// <summary>
        /// The distance to the internal side is derived from the other two values rather than
        /// passed in. For example, wallWidth 0.8 and distanceFromExternal 0.3 give 0.5. The curtain
        /// wall factory passes 0 for both, so both distances stay 0. The layer's own width is
        /// separate from wallWidth.
        /// </summary>
        public CompoundStructureLayerInfo(CompoundStructureLayer layer, Curve centerCurve, double wallWidth, double distanceFromExternal, Boolean isInCoreBoundary, Boolean isPreCoreBoundary)
        {
            this._layer = layer;
            this._centerCurve = centerCurve;
            this._wallThickness = wallWidth;
            this._distanceFromExternalToCenter = distanceFromExternal;
            this._distanceFromInternalToCenter = wallWidth - distanceFromExternal;
            this._IsInCoreBoundary = isInCoreBoundary;
            this._isPreCoreBoundary = isPreCoreBoundary;
        }

        /// <summary>
        /// Returns an empty string when there is no layer, the material id is invalid, the element
        /// found is not a Material, or any step throws. Callers therefore cannot tell a missing
        /// material from a failed lookup.
        /// </summary>
        public string GetMaterialName(Document doc)
        {
            try
            {
                if (Layer != null)
                {
                    if (Layer.MaterialId != ElementId.InvalidElementId)
                    {
                        Material mat = CollectorUtils.GetElement(doc, Layer.MaterialId) as Material;
                        if (mat != null) return mat.Name;
                    }
                }
            }
            catch
            { }
            return "";
        }


        /// <summary>
        /// Given the wall and one layer from the first pass, returns that layer's width. The layer
        /// passed in has zero width and a reserved material id, so the callback can only tell
        /// layers apart by that id or by the layer's function. When this callback is null, every
        /// layer stays at zero width on the location curve.
        /// </summary>
        public static Func<HostObject, CompoundStructureLayerInfo, double> GetLayerWidthForCurtainWallCallback = null;
        /// <summary>
        /// When this returns true for the wall type, the structure layer is centred on the location
        /// curve instead of the substrate layer.
        /// </summary>
        public static Func<HostObjAttributes, Boolean> GetCurtainWallCenterLineGoesThroughCoreLayerCallback = null;

        /// <summary>
        /// One reserved id per curtain wall layer. List position does not follow layer order: for
        /// example, layer 0 uses entry 4 and layer 3 uses entry 0. Changing an entry changes which
        /// layers IsDummyCurtainWallLayerMaterialId recognises.
        /// </summary>
        public static List<int> DummyLayerMaterialIds = new List<int>() { -99887755, -99887766, -99887777, -99887788, -99887799, -99887700, -99887711, -99887722 };
        /// <summary>
        /// Entry 0 is tested by IsAdditionalExternalVirtualLayer and entry 1 by
        /// IsAdditionalInternalVirtualLayer. IsVirtualLayer accepts either one.
        /// </summary>
        public static List<int> DummyExternalLayersMaterialIds = new List<int>() { -18181818, -19191919 };

        /// <summary>
        /// Returns eight layers with functions Finish2, Finish1, Membrane, Substrate, Insulation,
        /// Structure, Finish1 and Finish2. Layers 0 to 2 lie on the normal side of the centre layer
        /// and layers 4 to 7 on the opposite side. Only the structure layer is marked as inside the
        /// core boundary.
        /// </summary>
        public static List<CompoundStructureLayerInfo> GetDummyCurtainWallCompoundStructureLayerInfo(WallType wt, Wall w)
        {
            List<CompoundStructureLayerInfo> layers = new List<CompoundStructureLayerInfo>();

            Curve line = null, line0 = null, line1 = null, line2 = null, line3 = null, line4 = null, line5 = null, line6 = null, line7 = null;
            XYZ direction = null;
            // With no wall, every curve and the direction stay null and the callback branch is
            // skipped. The result is eight zero-width layers with no curves.
            if (w != null)
            {
                line = LocationUtils.GetLocationCurveCurve(w);
                direction = HostObjectUtilities.GetHostObjectNormal(w);
                // Every layer starts on the location curve, so if no width callback is set, all
                // curves coincide with the wall line.
                line0 = line;
                line1 = line;
                line3 = line;
                line4 = line;
                line5 = line;
                line6 = line;
                line2 = line;
                line7 = line;
            }

            double totalWidth = wt.Width;
            // The wall type's width is read, so wt must be non-null, but every first-pass layer is
            // still built with zero width.
            totalWidth = 0;
            // These first-pass layers are what the width callback receives, and they are also what
            // the method returns when no wall or callback is available.
            CompoundStructureLayerInfo l0 = new CompoundStructureLayerInfo(new CompoundStructureLayer(totalWidth, MaterialFunctionAssignment.Finish2, new ElementId(DummyLayerMaterialIds[4])), line0, 0, 0, false, true);
            CompoundStructureLayerInfo l1 = new CompoundStructureLayerInfo(new CompoundStructureLayer(totalWidth, MaterialFunctionAssignment.Finish1, new ElementId(DummyLayerMaterialIds[3])), line1, 0, 0, false, true);
            CompoundStructureLayerInfo l2 = new CompoundStructureLayerInfo(new CompoundStructureLayer(totalWidth, MaterialFunctionAssignment.Membrane, new ElementId(DummyLayerMaterialIds[6])), line2, 0, 0, false, true);
            CompoundStructureLayerInfo l3 = new CompoundStructureLayerInfo(new CompoundStructureLayer(totalWidth, MaterialFunctionAssignment.Substrate, new ElementId(DummyLayerMaterialIds[0])), line3, 0, 0, false, true);
            CompoundStructureLayerInfo l4 = new CompoundStructureLayerInfo(new CompoundStructureLayer(totalWidth, MaterialFunctionAssignment.Insulation, new ElementId(DummyLayerMaterialIds[5])), line4, 0, 0, false, true);
            CompoundStructureLayerInfo l5 = new CompoundStructureLayerInfo(new CompoundStructureLayer(totalWidth, MaterialFunctionAssignment.Structure, new ElementId(DummyLayerMaterialIds[1])), line5, 0, 0, true, false);
            CompoundStructureLayerInfo l6 = new CompoundStructureLayerInfo(new CompoundStructureLayer(totalWidth, MaterialFunctionAssignment.Finish1, new ElementId(DummyLayerMaterialIds[7])), line6, 0, 0, false, true);
            CompoundStructureLayerInfo l7 = new CompoundStructureLayerInfo(new CompoundStructureLayer(totalWidth, MaterialFunctionAssignment.Finish2, new ElementId(DummyLayerMaterialIds[2])), line7, 0, 0, false, true);

            // The widths are queried once per layer before any offset is computed, because each
            // curve offset sums the widths of all layers between it and the centre.
            if (w != null && GetLayerWidthForCurtainWallCallback != null)
            {
                double l1Width = GetLayerWidthForCurtainWallCallback(w, l1);
                double l0Width = GetLayerWidthForCurtainWallCallback(w, l0);
                double l2Width = GetLayerWidthForCurtainWallCallback(w, l2);
                double l3Width = GetLayerWidthForCurtainWallCallback(w, l3);
                double l4Width = GetLayerWidthForCurtainWallCallback(w, l4);
                double l5Width = GetLayerWidthForCurtainWallCallback(w, l5);
                double l6Width = GetLayerWidthForCurtainWallCallback(w, l6);
                double l7Width = GetLayerWidthForCurtainWallCallback(w, l7);
                // By default the substrate layer sits on the location curve, and each other curve
                // is placed at the middle of its own layer. Example: substrate 0.2, membrane 0.1,
                // Finish1 0.05 and Finish2 0.02 put line0 at 0.1 + 0.1 + 0.05 + 0.01 = 0.26 along
                // the normal.
                double centerLineLayerWidth = l3Width;
                line0 = line.CreateTransformed(Transform.CreateTranslation(direction * ((centerLineLayerWidth / 2) + (l2Width) + (l1Width) + (l0Width / 2))));
                line1 = line.CreateTransformed(Transform.CreateTranslation(direction * ((centerLineLayerWidth / 2) + (l2Width) + (l1Width / 2))));
                // The division applies only to the membrane width, so with substrate 0.2 and
                // membrane 0.1 the offset is 0.1 + 0.05 = 0.15, the membrane's middle.
                line2 = line.CreateTransformed(Transform.CreateTranslation(direction * ((centerLineLayerWidth / 2) + (l2Width) / 2)));
                line3 = line;
                // The inner side stacks along the negated normal, starting from half the substrate
                // width. Example: substrate 0.2 and insulation 0.1 put line4 at 0.15 on that side.
                line4 = line.CreateTransformed(Transform.CreateTranslation(direction.Negate() * ((centerLineLayerWidth / 2) + (l4Width / 2))));
                line5 = line.CreateTransformed(Transform.CreateTranslation(direction.Negate() * ((centerLineLayerWidth / 2) + (l4Width) + (l5Width / 2))));
                line6 = line.CreateTransformed(Transform.CreateTranslation(direction.Negate() * ((centerLineLayerWidth / 2) + (l4Width) + (l5Width) + (l6Width / 2))));
                line7 = line.CreateTransformed(Transform.CreateTranslation(direction.Negate() * ((centerLineLayerWidth / 2) + (l4Width) + (l5Width) + (l6Width) + (l7Width / 2))));

                // This recomputes every curve with the structure layer centred on the line. Layers
                // 0 to 4 all move to the normal side. Example: structure 0.3 and insulation 0.1
                // put line4 at 0.15 + 0.05 = 0.2.
                if (GetCurtainWallCenterLineGoesThroughCoreLayerCallback != null && GetCurtainWallCenterLineGoesThroughCoreLayerCallback(wt))
                {
                    centerLineLayerWidth = l5Width;
                    line0 = line.CreateTransformed(Transform.CreateTranslation(direction * ((l5Width / 2) + l4Width + l3Width + l2Width + l1Width + (l0Width / 2))));
                    line1 = line.CreateTransformed(Transform.CreateTranslation(direction * ((l5Width / 2) + l4Width + l3Width + l2Width + (l1Width / 2))));
                    line2 = line.CreateTransformed(Transform.CreateTranslation(direction * ((l5Width / 2) + l4Width + l3Width + (l2Width / 2))));
                    line3 = line.CreateTransformed(Transform.CreateTranslation(direction * ((l5Width / 2) + l4Width + (l3Width / 2))));
                    line4 = line.CreateTransformed(Transform.CreateTranslation(direction * ((l5Width / 2) + (l4Width / 2))));
                    line5 = line;
                    line6 = line.CreateTransformed(Transform.CreateTranslation(direction.Negate() * ((l5Width / 2) + (l6Width / 2))));
                    line7 = line.CreateTransformed(Transform.CreateTranslation(direction.Negate() * ((l5Width / 2) + l6Width + (l7Width / 2))));
                }

                // The layers are rebuilt so they carry the offset curves. Each keeps the same
                // function, reserved material id and boundary flags as in its first-pass version.
                l0 = new CompoundStructureLayerInfo(new CompoundStructureLayer(l0Width, MaterialFunctionAssignment.Finish2, new ElementId(DummyLayerMaterialIds[4])), line0, 0, 0, false, true);
                l1 = new CompoundStructureLayerInfo(new CompoundStructureLayer(l1Width, MaterialFunctionAssignment.Finish1, new ElementId(DummyLayerMaterialIds[3])), line1, 0, 0, false, true);
                l2 = new CompoundStructureLayerInfo(new CompoundStructureLayer(totalWidth, MaterialFunctionAssignment.Membrane, new ElementId(DummyLayerMaterialIds[6])), line2, 0, 0, false, true);
                l3 = new CompoundStructureLayerInfo(new CompoundStructureLayer(l3Width, MaterialFunctionAssignment.Substrate, new ElementId(DummyLayerMaterialIds[0])), line3, 0, 0, false, true);
                l4 = new CompoundStructureLayerInfo(new CompoundStructureLayer(l4Width, MaterialFunctionAssignment.Insulation, new ElementId(DummyLayerMaterialIds[5])), line4, 0, 0, false, true);
                l5 = new CompoundStructureLayerInfo(new CompoundStructureLayer(l5Width, MaterialFunctionAssignment.Structure, new ElementId(DummyLayerMaterialIds[1])), line5, 0, 0, true, false);
                l6 = new CompoundStructureLayerInfo(new CompoundStructureLayer(l6Width, MaterialFunctionAssignment.Finish1, new ElementId(DummyLayerMaterialIds[7])), line6, 0, 0, false, true);
                l7 = new CompoundStructureLayerInfo(new CompoundStructureLayer(l7Width, MaterialFunctionAssignment.Finish2, new ElementId(DummyLayerMaterialIds[2])), line7, 0, 0, false, true);
            }

            // The indices are set explicitly so LayerIndexByLayer returns 0 to 7 instead of the
            // constructed layers' LayerId. They match each layer's position in the returned list.
            l0.LayerIndex = 0;
            l1.LayerIndex = 1;
            l2.LayerIndex = 2;
            l3.LayerIndex = 3;
            l4.LayerIndex = 4;
            l5.LayerIndex = 5;
            l6.LayerIndex = 6;
            l7.LayerIndex = 7;

            layers.Add(l0);
            layers.Add(l1);
            layers.Add(l2);
            layers.Add(l3);
            layers.Add(l4);
            layers.Add(l5);
            layers.Add(l6);
            layers.Add(l7);

            return layers;
        }

        /// <summary>
        /// Returns false for a null id. Returns true only for one of the eight curtain wall layer
        /// ids, not for the two additional virtual layer ids.
        /// </summary>
        public static Boolean IsDummyCurtainWallLayerMaterialId(ElementId id)
        {
            return id != null && DummyLayerMaterialIds.Contains(id.IntegerValue);
        }
        public static Boolean IsDummyExternalLayersMaterialId(ElementId id)
        {
            return id != null && DummyExternalLayersMaterialIds.Contains(id.IntegerValue);
        }

        #region Functions related to CompoundStructureLayerInfo for walls

        /// <summary>
        /// Moves the centre curve by half the layer width along the given orientation, which gives
        /// the layer's face on that side. Example: width 0.2 shifts it 0.1. Returns null if the
        /// curve, orientation or layer is missing. The curve is cast to Line before the move.
        /// </summary>
        public Curve GetExteriorCurve(XYZ wallOrientation)
        {
            if (_centerCurve != null && wallOrientation != null && Layer != null)
            {
                return LineUtils.MoveLine(_centerCurve as Line, wallOrientation * Layer.Width / 2);
            }
            return null;
        }

        /// <summary>
        /// Mirrors GetExteriorCurve, moving the centre curve by half the layer width against the
        /// orientation.
        /// </summary>
        public Curve GetInteriorCurve(XYZ wallOrientation)
        {
            if (_centerCurve != null && wallOrientation != null && Layer != null)
            {
                return LineUtils.MoveLine(_centerCurve as Line, wallOrientation.Negate() * Layer.Width / 2);
            }
            return null;
        }

        /// <summary>
        /// Checks only the two additional virtual layer ids, so the eight curtain wall layers count
        /// as not virtual here.
        /// </summary>
        public Boolean IsVirtualLayer()
        {
            return Layer != null && IsDummyExternalLayersMaterialId(Layer.MaterialId);
        }

        /// <summary>
        /// Matches only entry 1 of the additional list.
        /// </summary>
        public Boolean IsAdditionalInternalVirtualLayer()
        {
            return Layer != null && DummyExternalLayersMaterialIds[1] == Layer.MaterialId.IntegerValue;
        }
        /// <summary>
        /// Matches only entry 0 of the additional list.
        /// </summary>
        public Boolean IsAdditionalExternalVirtualLayer()
        {
            return Layer != null && DummyExternalLayersMaterialIds[0] == Layer.MaterialId.IntegerValue;
        }
        #endregion
    }
}
