/*
 * Builds the data for one replacement wall when an existing wall is split into one new wall per
 * compound-structure layer. The constructor finds which layer of the original wall the supplied
 * type stands for, then calls CalculateProfile and SaveParameters in that order. CalculateProfile
 * reads the outline of the original wall's interior side face and derives the base offset, top
 * offset and unconnected height from it. RestoreParameters is called later with the newly created
 * wall to copy the saved parameters back and apply those three values. CalculateProfile starts a
 * SubTransaction, so an outer transaction must already be open when an instance is constructed.
 */
using MeldaBex.ElementExtentions;
using MeldaBex.ElementUtils;
using MeldaBex.Geometry;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using System;
using System.Collections.Generic;
using System.Linq;
using MeldaBex.Revit.UnitUtilities;

namespace MeldaBex.Revit.Extentions.ExplodeWall
{
    /// <summary>
    /// Holds one layer's new wall: its type, placement curve, outline, level-relative offsets and
    /// the original wall's parameter snapshot.
    /// </summary>
    public class NewWallInformation
    {
        /// <summary>
        /// Writable instance parameters of the original wall, captured by SaveParameters and
        /// replayed by RestoreParameters.
        /// </summary>
        private List<ParameterInformation> parameters;

        /// <summary>
        /// Type-level parameters replayed onto the new wall's type in RestoreParameters;
        /// SaveParameters sets it to a new empty list.
        /// </summary>
        private List<ParameterInformation> parametersType;


        /// <summary>
        /// Height of the outline, its highest Z minus its lowest Z, written to the wall's
        /// unconnected height.
        /// </summary>
        private double unConnectedHeight;
        private CurveArray profile;

        /// <summary>
        /// Lowest Z of the outline minus the Z of the original location curve's start point.
        /// </summary>
        private double profileZBaseOffset;

        /// <summary>
        /// Highest Z of the outline, measured from the top constraint level's elevation, or from
        /// the location curve's start when there is no top level.
        /// </summary>
        private double profileZTopOffset;

        /// <summary>
        /// Layer of the original wall type that corresponds to newWallType; stays null when no
        /// layer matches.
        /// </summary>
        private CompoundStructureLayer wallCSL;
        private WallInformation originalWall;
        private Curve curve;
        private WallType newWallType;

        private bool isArc;
        private bool isLine;
        private bool wasConnected;
        public double UnConnectedHeight
        {
            get
            {
                return unConnectedHeight;
            }
            set
            {
                unConnectedHeight = value;
            }
        }
        public double ProfileZTopOffset
        {
            get
            {
                return profileZTopOffset;
            }
            set
            {
                profileZTopOffset = value;
            }
        }
        public double ProfileZBaseOffset
        {
            get
            {
                return profileZBaseOffset;
            }
            set
            {
                profileZBaseOffset = value;
            }
        }
        public CurveArray Profile { get => profile; set => profile = value; }
        public CompoundStructureLayer WallCSL { get => wallCSL; set => wallCSL = value; }
        public WallInformation OriginalWall => originalWall;
        /// <summary>
        /// Curve on which we want to build wall 
        /// </summary>
        public Curve Curve { get => curve; set => curve = value; }
        /// <summary>
        /// Type of wall assigned to wall 
        /// </summary>
        public WallType NewWallType => newWallType;
        public bool IsArc => isArc;
        public bool IsLine => isLine;
        /// <summary>
        /// If this parameter is true we want to build wall in place of another wall connected to the wall at the beginning of the  curve  
        /// </summary>
        public bool WasConnected { get => wasConnected; set => wasConnected = value; }
        public bool CreateWall { get => _createWall; set => _createWall = value; }

        /// <summary>
        /// Defaults to true.
        /// </summary>
        private bool _createWall = true;
        /// <summary>
        /// Construktor with default values 
        /// </summary>
        /// <param name="newWallType">Type of wall which we assigned to current wall</param>
        /// <param name="originalWall" >The wall which we want to explode </param>
        /// <param name="curve" >On this curve we want to build new wall </param>
        /// <param name="commandRunner">The reference to CommandRunner object <see cref="CommandRunner"/> to get access to internal parameters</param>
        public NewWallInformation(WallType newWallType, WallInformation originalWall, Curve curve, CommandRunner commandRunner)
        {
            this.newWallType = newWallType;
            // The original wall's layers are scanned to find the one whose generated type matches
            // newWallType.
            CompoundStructure wCS = originalWall.Wall.WallType.GetCompoundStructure();
            if (wCS != null)
            {
                // Failures while clearing sweeps and reveals are swallowed, so the layer scan
                // still runs.
                try
                {
                    wCS.ClearWallSweeps(WallSweepType.Reveal);
                    wCS.ClearWallSweeps(WallSweepType.Sweep);
                }
                catch { }
                var csls = wCS.GetLayers();
                if (csls != null)
                {
                    foreach (var item in csls)
                    {
                        if (CollectorUtils.GetElement(originalWall.Wall.Document, item.MaterialId) is Material material)
                        {
                            var units = commandRunner.Document.GetUnits();
                            var formatOptions = units.GetFormatOptions(UnitType.UT_Length);
                            // The type name is the material name, the layer width in millimetres
                            // and "mm", e.g. "Brick 115 mm".
                            string newTypeName = material.Name + " " + MyUnit.CovertFromAPI(DisplayUnitType.DUT_MILLIMETERS, item.Width) + " mm";
                            bool areChanges = true;
                            // Asks the command runner for the wall type that corresponds to this
                            // layer and name.
                            var type = commandRunner.GetNewWallType(item, newTypeName, originalWall.WallType, out areChanges);

                            // A null type ends the scan, so the remaining layers are not checked
                            // and wallCSL may stay null.
                            if (type == null) break;

                            // Types are matched by element id: the first layer whose type has
                            // newWallType's id is kept.
                            if (newWallType.Id == type.Id)
                            {
                                wallCSL = item;
                                break;
                            }
                        }
                    }
                }
            }
            this.originalWall = originalWall;
            this.curve = curve;

            // An arc sets only IsArc and a line sets only IsLine; any other curve type leaves both
            // false.
            if (curve is Arc)
            {
                isArc = true;
            }
            if (curve is Line)
            {
                isLine = true;
            }
            // The profile is computed before the parameter snapshot is taken; both read from the
            // original wall.
            CalculateProfile(originalWall, commandRunner);
            SaveParameters(originalWall.Wall);
        }


        /// <summary>
        /// Rebuilds the outline and the three height values from the original wall's interior side
        /// face. Inserts are deleted and sweeps and reveals are cleared inside a SubTransaction so
        /// that they do not shape the face, and then everything is rolled back. Example: with the
        /// location start at Z 3.0, the outline spanning Z 3.5 to 12.0 and a top level at elevation
        /// 10.0, the base offset is 0.5, the top offset is 2.0 and the height is 8.5.
        /// </summary>
        public void CalculateProfile(WallInformation originalWall, CommandRunner commandRunner)
        {
            // Collects the wall's openings, shadows, embedded walls and shared embedded inserts.
            var insertIds = originalWall.Wall.FindInserts(true, true, true, true);
            CurveArray crvs = new CurveArray();
            profile = new CurveArray();
            // Edits made under this SubTransaction are temporary; the rollback below restores the
            // inserts and the type's sweeps.
            SubTransaction transaction = new SubTransaction(commandRunner.UiApp.ActiveUIDocument.Document);
            transaction.Start();

            try
            {
                foreach (var item in insertIds)
                {
                    var el = CollectorUtils.GetElement(commandRunner.UiApp.ActiveUIDocument.Document, item);
                    DocumentUtils.DeleteElement(commandRunner.UiApp.ActiveUIDocument.Document, el);
                }
                // Sweeps and reveals are removed from the original type and the type is updated; a
                // failure here is ignored and the face is read as it is.
                try
                {
                    var compoundStructure = originalWall.WallType.GetCompoundStructure();
                    compoundStructure.ClearWallSweeps(WallSweepType.Sweep);
                    compoundStructure.ClearWallSweeps(WallSweepType.Reveal);
                    originalWall.WallType.SetCompoundStructure(compoundStructure);
                }
                catch { }

                // Regeneration is needed so that the face geometry reflects the deletions before
                // it is read.
                commandRunner.UiApp.ActiveUIDocument.Document.Regenerate();
                var elementVal = CollectorUtils.GetElement(commandRunner.UiApp.ActiveUIDocument.Document, originalWall.Wall.Id);
                // Only the first interior face is used for the outline; the exterior face
                // reference is fetched as well.
                var inside = HostObjectUtils.GetSideFaces(elementVal as Wall, ShellLayerType.Interior);
                var outside = HostObjectUtils.GetSideFaces(elementVal as Wall, ShellLayerType.Exterior);
                var insideFace = originalWall.Wall.GetGeometryObjectFromReference(inside[0]);
                var outsideFace = originalWall.Wall.GetGeometryObjectFromReference(outside[0]);

                // Planar and cylindrical faces are handled alike; any other face type leaves the
                // profile empty.
                if (insideFace is PlanarFace pff)
                {
                    if (pff.EdgeLoops != null && !pff.EdgeLoops.IsEmpty)
                    {
                        // The loop with the greatest total length is taken as the outline, which
                        // passes over shorter inner loops.
                        var longest = CurveArrayUtils.GetLongestEdgeLoop(pff.EdgeLoops);

                        foreach (Edge crv in longest)
                        {
                            profile.Append(crv.AsCurve());
                            crvs.Append(crv.AsCurve());
                        }
                    }
                }

                else if (insideFace is CylindricalFace cf)
                {
                    if (cf.EdgeLoops != null && !cf.EdgeLoops.IsEmpty)
                    {
                        var longest = CurveArrayUtils.GetLongestEdgeLoop(cf.EdgeLoops);

                        foreach (Edge crv in longest)
                        {
                            profile.Append(crv.AsCurve());
                            crvs.Append(crv.AsCurve());
                        }
                    }
                }
                // The curves were already copied into profile and crvs, so rolling back does not
                // discard them.
                if (transaction.GetStatus() == TransactionStatus.Started)
                {
                    transaction.RollBack();
                }
                commandRunner.UiApp.ActiveUIDocument.Document.Regenerate();
            }
            catch (Exception)
            {
                // On any failure the temporary edits are undone and whatever curves were gathered
                // so far are still used below.
                transaction.RollBack();
                commandRunner.UiApp.ActiveUIDocument.Document.Regenerate();
            }


            CurveArray joinedProfile = new CurveArray();
            // If the line segments merge into exactly four curves, the merged set replaces the raw
            // edge loop.
            if (IsCurveArrayRectangleAndJoinSegments(ref crvs, commandRunner, out joinedProfile))
            {
                profile = joinedProfile;
            }


            // The base offset is relative to the start point of the original location curve.
            profileZBaseOffset = FindSmallestZ(profile);
            profileZBaseOffset -= CurveUtils.GetEndPoint((originalWall.Wall.Location as LocationCurve).Curve, 0).Z;


            profileZTopOffset = FindBiggestZ(profile);
            // The top constraint's element id; the level's elevation is taken off the highest Z
            // when that element is a Level.
            var pid = originalWall.Wall.GetParameter(BuiltInParameter.WALL_HEIGHT_TYPE).AsElementId();
            if (pid != null)
            {
                var el = CollectorUtils.GetElement(commandRunner.Document, pid);
                if (el is Level lvl)
                    profileZTopOffset -= lvl.ProjectElevation;
            }
            // An id of -1 means no top level, so the top offset is measured from the location
            // curve's start, like the base offset.
            if (pid.IntegerValue == -1)
            {
                var val = originalWall.Wall.GetParameter(BuiltInParameter.WALL_USER_HEIGHT_PARAM).AsDouble();
                profileZTopOffset -= CurveUtils.GetEndPoint((originalWall.Wall.Location as LocationCurve).Curve, 0).Z;
            }

            // The height spans the whole outline, independent of both offsets.
            unConnectedHeight = FindBiggestZ(profile) - FindSmallestZ(profile);
        }


        /// <summary>
        /// Checkes whenever a CurveArray is represents a rectangle and joins segments (the same type and direcion)
        /// </summary>
        /// <param name="posssibleCurveArray">The cureve array to check</param>
        /// <param name="rectangularCurveArr">The result curve array</param>
        /// <returns>True if array shows a rectangle</returns>
        private bool IsCurveArrayRectangleAndJoinSegments(ref CurveArray posssibleCurveArray, CommandRunner commandRunner, out CurveArray rectangularCurveArr)
        {
            rectangularCurveArr = new CurveArray();
            // Needs at least three curves; otherwise the result stays empty and the method returns
            // false.
            if (posssibleCurveArray != null && posssibleCurveArray.Size > 2)
            {

                List<Line> lines = new List<Line>();

                foreach (var curve in posssibleCurveArray)
                {
                    if (curve != null)
                    {
                        Line line = null;
                        // Curves that are not lines fail the cast and are left out, so arcs are
                        // dropped from the check.
                        try
                        {
                            line = (Line)curve;

                        }
                        catch (Exception) { }

                        if (line != null) lines.Add(line);
                    }
                }

                // Fewer than four lines cannot form four sides, so nothing is merged.
                if (lines.Count >= 4)
                {
                    // The lines are grouped into continuous runs by ProceedLinesData; each run is
                    // merged separately.
                    ProceedLinesData plD = new ProceedLinesData(lines);
                    var continius = plD.GetLinesContinuos();

                    // Walks each run, extending the current line while the next segment starts at
                    // its end and points the same way. Example: a bottom edge split into segments
                    // of 2 and 3 with equal directions becomes one line of length 5.
                    foreach (var item in continius)
                    {
                        Curve current = null;
                        foreach (var segment in item)
                        {

                            if (current == null)
                            {
                                current = segment;
                            }
                            else if (CurveUtils.GetEndPoint(current, 1).IsAlmostEqualTo(CurveUtils.GetEndPoint(segment, 0)))
                            {

                                // Direction vectors are compared only once the segments touch end
                                // to start.
                                var v1 = segment.GetVectorOfCurve();
                                var v0 = current.GetVectorOfCurve();

                                // The merged line runs from the current start to the segment's
                                // end, which covers both pieces.
                                if (v1 != null && v0 != null && v1.IsAlmostEqualTo(v0))
                                {
                                    current = LineUtils.NewLine(CurveUtils.GetEndPoint(current, 0), CurveUtils.GetEndPoint(segment, 1), true);
                                }
                                else
                                {
                                    // A change of direction closes the current line and starts a
                                    // new one from this segment.
                                    rectangularCurveArr.Append(current);
                                    current = segment;
                                }
                            }
                            else
                            {
                                // A gap between segments also closes the current line.
                                rectangularCurveArr.Append(current);
                                //end of line
                                current = segment;
                            }
                        }

                        // The last line of each run is appended after the walk.
                        if (current != null) rectangularCurveArr.Append(current);
                    }
                }
            }

            // Exactly four resulting curves counts as a rectangle; angles and lengths are not
            // checked.
            if (rectangularCurveArr.Size == 4)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// When both faces have the same number of edge loops, pf is replaced by pff if pf's
        /// longest loop has more edges. Otherwise pf is left as it was.
        /// </summary>
        private void PickOneFaceFromTwo(ref PlanarFace pf, ref PlanarFace pff)
        {
            if (pf != null && pff != null && pf.EdgeLoops != null && pff.EdgeLoops != null && pf.EdgeLoops.Size == pff.EdgeLoops.Size)
            {
                var f = pf.EdgeLoops.GetLongestEdgeLoop();
                var fe = pff.EdgeLoops.GetLongestEdgeLoop();
                if (f != null && fe != null && f.Size > fe.Size) pf = pff;
            }
        }
        /// <summary>
        /// The same rule as the planar overload, applied to cylindrical faces.
        /// </summary>
        private void PickOneFaceFromTwo(ref CylindricalFace pf, ref CylindricalFace pff)
        {
            if (pf != null && pff != null && pf.EdgeLoops != null && pff.EdgeLoops != null && pf.EdgeLoops.Size == pff.EdgeLoops.Size)
            {
                var f = pf.EdgeLoops.GetLongestEdgeLoop();
                var fe = pff.EdgeLoops.GetLongestEdgeLoop();
                if (f != null && fe != null && f.Size > fe.Size) pf = pff;
            }
        }


        /// <summary>
        /// Sums each loop's approximate edge lengths and returns the loop with the largest sum. On
        /// a tie the earlier loop is kept.
        /// </summary>
        private EdgeArray GetLongestEdgeLoop(EdgeArrayArray edgeArrayArray)
        {
            // Starting at -1 lets even a zero-length first loop be chosen.
            double maxLength = -1;
            var result = edgeArrayArray[0];
            foreach (EdgeArray item in edgeArrayArray)
            {
                double loopLength = 0;
                foreach (Edge itemEdge in item)
                {
                    loopLength += itemEdge.ApproximateLength;
                }
                if (loopLength > maxLength)
                {
                    maxLength = loopLength;
                    result = item;
                }
            }

            return result;
        }

        /// <summary>
        /// Lowest Z over all curves in the array; an empty array returns double.MaxValue.
        /// </summary>
        private double FindSmallestZ(CurveArray cArrWall)
        {
            double res = double.MaxValue;
            foreach (Curve crv in cArrWall)
            {
                // Bounded curves are sampled only at their two normalized endpoints.
                if (!crv.IsCyclic)
                {
                    if (crv.Evaluate(0, true).Z < res)
                    {
                        res = crv.Evaluate(0, true).Z;
                    }
                    if (crv.Evaluate(1, true).Z < res)
                    {
                        res = crv.Evaluate(1d, true).Z;
                    }
                }
                else
                {
                    // Cyclic curves have no end points, so their tessellated points are scanned
                    // instead.
                    foreach (var point in crv.Tessellate())
                    {
                        if (point.Z < res)
                        {
                            res = point.Z;
                        }
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Returns the faces of the element's own geometry whose first edge loop matches one of the
        /// given faces. The returned faces come from geometry computed with references, so they
        /// carry references when the default options are used. Solids directly in the geometry and
        /// solids inside instance symbol geometry are both searched. One input face can yield
        /// several entries if several solid faces match.
        /// </summary>
        public static List<Face> GetFacesWithReferences(Element element, List<Face> faces, Options geometryOptions = null)
        {
            // Default options compute references at fine detail and skip non-visible objects.
            if (geometryOptions == null)
            {
                geometryOptions = element.Document.Application.Create.NewGeometryOptions();
                geometryOptions.IncludeNonVisibleObjects = false;
                geometryOptions.ComputeReferences = true;
                geometryOptions.DetailLevel = ViewDetailLevel.Fine;
            }
            List<Face> result = new List<Face>();
            GeometryElement geometryElement = element.get_Geometry(geometryOptions);
            #region Solids
            foreach (var geoObj in geometryElement)
            {
                if (geoObj is Solid sld)
                {
                    foreach (var face in faces)
                    {
                        foreach (Face f in sld.Faces)
                        {
                            if (IsFacesEqual(face,f))
                            {
                                result.Add(f);
                            }
                        }
                    }
                }
                else if (geoObj is GeometryInstance gi)
                {
                    // Instance geometry is read from its symbol geometry, and only solids found
                    // there are matched.
                    var geomElements = gi.GetSymbolGeometryElementFromGeometryInstance();
                    foreach (var geo in geomElements)
                    {
                        #region Solids from another bulets
                        if (geo is Solid solid)
                        {
                            foreach (var face in faces)
                            {
                                foreach (Face f in solid.Faces)
                                {
                                    if (IsFacesEqual(face, f))
                                    {
                                        result.Add(f);
                                    }
                                }
                            }
                        }
                        #endregion
                    }
                }
            }
            #endregion
            return result;
        }
        /// <summary>
        /// Faces match when they have the same number of edge loops and their first loops have
        /// matching edges at every index. Only the first loop is compared, edge by edge in order.
        /// </summary>
        public static bool IsFacesEqual(Face face, Face f)
        {
            // Empty loop sets never match.
            if (face.EdgeLoops != null && f.EdgeLoops != null && face.EdgeLoops.Size == f.EdgeLoops.Size && !face.EdgeLoops.IsEmpty)
            {
                EdgeArray firstEgdes = face.EdgeLoops[0];
                EdgeArray secondEdges = f.EdgeLoops[0];
                // The loops are compared in order, so the same edges starting from a different
                // index do not match.
                for (int i = 0; i < firstEgdes.Size; i++)
                {
                    if (!IsCurvesEqual(firstEgdes[i].AsCurve(), secondEdges[i].AsCurve()))
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Start must match start and end must match end, so the same curve with reversed direction
        /// is not equal.
        /// </summary>
        private static bool IsCurvesEqual(Curve curve, Curve otherCurve)
        {
            if (CurveUtils.GetEndPoint(curve, 0).IsAlmostEqualTo(CurveUtils.GetEndPoint(otherCurve, 0)) && CurveUtils.GetEndPoint(curve, 1).IsAlmostEqualTo(CurveUtils.GetEndPoint(otherCurve, 1)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Highest Z over all curves, sampled the same way as FindSmallestZ; an empty array returns
        /// double.MinValue.
        /// </summary>
        private double FindBiggestZ(CurveArray cArrWall)
        {
            double res = double.MinValue;
            foreach (Curve crv in cArrWall)
            {
                if (!crv.IsCyclic)
                {
                    if (crv.Evaluate(0, true).Z > res)
                    {
                        res = crv.Evaluate(0, true).Z;
                    }
                    if (crv.Evaluate(1, true).Z > res)
                    {
                        res = crv.Evaluate(1d, true).Z;
                    }
                }
                else
                {
                    foreach (var point in crv.Tessellate())
                    {
                        if (point.Z > res)
                        {
                            res = point.Z;
                        }
                    }
                }
            }
            return res;
        }


        /// <summary>
        /// Snapshots every writable parameter of the wall except those whose ids are listed in
        /// GlobalSettings.DontCopySuchParameters.
        /// </summary>
        private void SaveParameters(Wall wall)
        {
            parameters = new List<ParameterInformation>();
            foreach (Parameter p in wall.ParametersSet())
            {
                if (!p.IsReadOnly && !GlobalSettings.DontCopySuchParameters.Contains(p.Id.IntegerValue))
                {
                    ParameterInformation pri = new ParameterInformation(p);
                    parameters.Add(pri);
                }
            }
            parametersType = new List<ParameterInformation>();
        }
        /// <summary>
        /// Restores all the parameter values
        /// </summary>
        /// <param name="wall">The wall were to restore parameters</param>
        public void RestoreParameters(Wall wall)
        {
            // Type parameters are applied first, then instance parameters.
            if (wall.WallType != null)
            {
                foreach (ParameterInformation pri in parametersType)
                {
                    pri.RestoreParameterType(wall.WallType);
                }
            }

            #region Check some special parameters
            if (parameters != null)
            {
                try
                {
                    // Parameters are found by the display label of the built-in parameter, matched
                    // against the saved definition name.
                    string topConstraintName = LabelUtils.GetLabelFor(BuiltInParameter.WALL_HEIGHT_TYPE);
                    ParameterInformation topConstraint = parameters.Find(x => x.definition.Name == topConstraintName);
                    // The top and base constraints are restored ahead of the rest, so the other
                    // values are set while the wall already has its original constraints; failures
                    // here are swallowed.
                    if (topConstraint != null) topConstraint.RestoreParameter(wall);

                    string baseConstraintName = LabelUtils.GetLabelFor(BuiltInParameter.WALL_BASE_CONSTRAINT);
                    ParameterInformation baseConstraint = parameters.Find(x => x.definition.Name == baseConstraintName);
                    if (baseConstraint != null) baseConstraint.RestoreParameter(wall);
                }
                catch { }
            }

            #endregion
            // Restores every saved instance parameter, including the two constraints set above.
            foreach (ParameterInformation pri in parameters)
            {
                pri.RestoreParameter(wall);
            }
            // For walls on non-cyclic curves, the copied offsets and height are then overwritten
            // with the values computed from the outline. Read-only parameters are skipped, and any
            // exception is swallowed.
            if (!(wall.Location as LocationCurve).Curve.IsCyclic)
            {
                try
                {
                    var pBaseOffset = wall.GetParameter(BuiltInParameter.WALL_BASE_OFFSET);
                    if (pBaseOffset != null && !pBaseOffset.IsReadOnly)
                    {
                        pBaseOffset.Set(profileZBaseOffset);
                    }
                    var pTopOffset = wall.GetParameter(BuiltInParameter.WALL_TOP_OFFSET);
                    if (pTopOffset != null && !pTopOffset.IsReadOnly)
                    {
                        pTopOffset.Set(profileZTopOffset);
                    }
                    var pUnConnectedHeight = wall.GetParameter(BuiltInParameter.WALL_USER_HEIGHT_PARAM);
                    if (pUnConnectedHeight != null && !pUnConnectedHeight.IsReadOnly)
                    {
                        pUnConnectedHeight.Set(unConnectedHeight);
                    }
                }
                catch { }
            }
        }
    }
}
