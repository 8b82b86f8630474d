/*
 * Reads one sort/mark parameter value from a Revit element for tabular use. GetParameterValue
 * first resolves which element to read: the instance, its type, family, host, host type or space.
 * It then maps an integer through the configuration's enum marks, reads a project, shared or
 * built-in parameter by storage type, or computes a predefined value such as a coordinate, level,
 * room or sort-curve mark. The public wrapper turns every null result into DBNull.Value. The
 * element list given to the constructor is used only to build the configuration's sort curves on
 * first demand.
 */
using MeldaBex.ElementExtentions;
using MeldaBex.ElementUtils;
using MeldaBex.Geometry;
using MeldaBex.Revit.Extentions.Common.Controls.SortMark.Config;
using MeldaBex.Revit.UnitUtilities;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using System;
using System.Collections.Generic;


namespace MeldaBex.Revit.Extentions.Common.Controls.SortMark.Controllers
{
    public class SMParameterReader
    {
        /// <summary>
        /// Kept across calls and handed to SMConfig.PickSortCurves the first time a model-line mark
        /// is requested while SortCurves is still null.
        /// </summary>
        private List<Element> _elements;

        public SMParameterReader(List<Element> elements)
        {
            _elements = elements;
        }

        public object GetParameterValueAsDBValue(Element element, SMParameter param, SMConfig config, List<Document> linkedDocuments)
        {
            // A missing value becomes DBNull.Value, so callers filling a data table get a database
            // null rather than a null reference.
            var value = GetParameterValue(element, param, config, linkedDocuments);
            if (value != null) return value;
            return DBNull.Value;
        }

        private object GetParameterValue(Element element, SMParameter param, SMConfig config, List<Document> linkedDocuments)
        {
            Element elementToReadFrom = null;
            // Only the two shared sources set this flag, and it is passed on to the
            // named-parameter lookup.
            bool isShared = false;

            #region GetElement

            switch (param.Source)
            {
                case SMParameter.ParameterSource.Instance:
                case SMParameter.ParameterSource.InstanceShared:
                    elementToReadFrom = element;
                    isShared = param.Source == SMParameter.ParameterSource.InstanceShared;
                    break;
                case SMParameter.ParameterSource.Type:
                case SMParameter.ParameterSource.TypeShared:
                    elementToReadFrom = ElementInfoUtils.GetObjectTypeAsElement(element);
                    isShared = param.Source == SMParameter.ParameterSource.TypeShared;
                    break;
                // Family values come only from a family instance that has a symbol. Other elements
                // leave the target null, and the method returns null.
                case SMParameter.ParameterSource.Family:
                    if (element is FamilyInstance)
                    {
                        FamilyInstance famInst = element as FamilyInstance;
                        if (famInst.Symbol != null)
                            elementToReadFrom = famInst.Symbol.Family;
                    }
                    break;
                // The host element taken from the host data may be null, in which case the check
                // below returns null.
                case SMParameter.ParameterSource.Host:
                    elementToReadFrom = ElementInfoCS.GetHostData(element).HostElement;
                    break;
                case SMParameter.ParameterSource.HostType:
                    ElementInfoCS hostData = ElementInfoCS.GetHostData(element);
                    if (hostData.HostElement != null)
                        elementToReadFrom = ElementInfoUtils.GetObjectTypeAsElement(hostData.HostElement);
                    break;
                case SMParameter.ParameterSource.Space:
                    elementToReadFrom = new ElementInfoCS(element).Space;
                    break;
            }
            #endregion

            // Sources not handled above, and lookups that found nothing, stop here with null.
            if (elementToReadFrom == null) return null;

            #region Configurable parameters

            // Configurable parameters hold an integer that is looked up in this parameter's Marks,
            // so the result is the mark rather than the raw number.
            if (config.IsConfigurableParameter(param))
            {
                switch (param.Type)
                {
                    case SMParameter.ParameterType.Parameter:
                    case SMParameter.ParameterType.BuildInParameter:
                        Parameter parameter = null;

                        switch (param.Type)
                        {
                            case SMParameter.ParameterType.Parameter:
                                parameter = ParameterUtils.GetParameterProjectOrShared(elementToReadFrom, param.InternalName, isShared);
                                break;
                            case SMParameter.ParameterType.BuildInParameter:
                                // Enum.Parse throws when InternalName is not a BuiltInParameter
                                // member name, and nothing in this method catches that.
                                var builtInParameter = (BuiltInParameter)Enum.Parse(typeof(BuiltInParameter), param.InternalName);
                                parameter = ParameterUtils.GetParameter(elementToReadFrom, builtInParameter);
                                break;
                        }

                        if (parameter == null) return null;

                        int integerValue = 0;
                        // Only integer storage can be mapped through the marks; any other storage
                        // type returns null.
                        switch (param.StorageType)
                        {
                            case SMParameter.ParameterStorageType.Integer:
                                integerValue = parameter.AsInteger();
                                break;
                            default:
                                return null;
                        }

                        // The parameter's ID selects its Enums entry, and the integer value is
                        // then the lookup into Marks. For example, a stored 2 returns the mark
                        // held under 2.
                        return config.Enums[param.ID()].Marks[integerValue];
                }
            }
            #endregion
            else
            {
                #region Other types
                switch (param.Type)
                {
                    case SMParameter.ParameterType.Parameter:
                    case SMParameter.ParameterType.BuildInParameter:
                        Parameter parameter = null;

                        switch (param.Type)
                        {
                            case SMParameter.ParameterType.Parameter:
                                parameter = ParameterUtils.GetParameterProjectOrShared(elementToReadFrom, param.InternalName, isShared);
                                break;
                            case SMParameter.ParameterType.BuildInParameter:
                                var builtInParameter = (BuiltInParameter)Enum.Parse(typeof(BuiltInParameter), param.InternalName);
                                parameter = ParameterUtils.GetParameter(elementToReadFrom, builtInParameter);
                                break;
                        }

                        if (parameter == null) return null;

                        // A parameter that exists but whose storage type or display type is not
                        // handled below breaks out of the switch and ends with null.
                        switch (param.StorageType)
                        {
                            case SMParameter.ParameterStorageType.Double:
                                // Doubles are converted from internal units to display units and
                                // then rounded so that values differing only beyond that place
                                // compare equal. Volumes keep 11 decimal places and everything
                                // else keeps 3, so a length of 1.23456 becomes 1.235.
                                if (parameter.Definition.ParameterType == ParameterType.Volume)
                                {
                                    // UseProjectUnitRounding applies the project's own rounding
                                    // during conversion. Otherwise the plain converted value is
                                    // only rounded by Math.Round.
                                    if (config.UseProjectUnitRounding)
                                        return Math.Round(MyUnit.CovertFromApiWithRounding(parameter, true), 11);
                                    else
                                        return Math.Round(MyUnit.CovertFromAPI(parameter.DisplayUnitType, parameter.AsDouble()), 11);
                                }
                                else
                                {
                                    if (config.UseProjectUnitRounding)
                                        return Math.Round(MyUnit.CovertFromApiWithRounding(parameter, true), 3);
                                    else
                                        return Math.Round(MyUnit.CovertFromAPI(parameter.DisplayUnitType, parameter.AsDouble()), 3);
                                }

                            // Integer and string storage are returned as stored, with no unit
                            // conversion or rounding.
                            case SMParameter.ParameterStorageType.Integer:
                                return parameter.AsInteger();
                            case SMParameter.ParameterStorageType.String:
                                return parameter.AsString();
                            case SMParameter.ParameterStorageType.ElementId:
                                // Integer display returns the raw id. String display returns the
                                // name of the referenced element, looked up in the element's own
                                // document, or an empty string when none is found. Any other
                                // display type falls through to null.
                                switch (param.DisplayType)
                                {
                                    case SMParameter.ParameterStorageType.Integer:
                                        return parameter.AsElementId().IntegerValue;
                                    case SMParameter.ParameterStorageType.String:
                                        var referencedElement = CollectorUtils.GetElement(element.Document, parameter.AsElementId());
                                        if (referencedElement != null) return referencedElement.Name;
                                        return "";
                                }
                                break;
                        }
                        break;

                    // Calculated parameters produce a value only when param equals, by ==, one of
                    // the predefined parameter objects held in config.
                    case SMParameter.ParameterType.Calculated:
                        if (param == config.PredefinedParameters.ParameterPositionMinusZ
                            || param == config.PredefinedParameters.ParameterPositionX
                            || param == config.PredefinedParameters.ParameterPositionMinusX
                            || param == config.PredefinedParameters.ParameterPositionY
                            || param == config.PredefinedParameters.ParameterPositionMinusY
                            || param == config.PredefinedParameters.ParameterPositionZ)
                        {
                            // Position uses the point of a point-based element or endpoint 0 of a
                            // curve-based one. The negated variants reverse ascending order: X
                            // values 1 and 5 become -1 and -5, so 5 sorts before 1.
                            var point = GetElementLocationPoint(element);
                            if (point == null) return null;
                            double value = 0;
                            if (param == config.PredefinedParameters.ParameterPositionX)
                                value = point.X;
                            else if (param == config.PredefinedParameters.ParameterPositionMinusX)
                                value = -point.X;
                            else if (param == config.PredefinedParameters.ParameterPositionY)
                                value = point.Y;
                            else if (param == config.PredefinedParameters.ParameterPositionMinusY)
                                value = -point.Y;
                            else if (param == config.PredefinedParameters.ParameterPositionZ)
                                value = point.Z;
                            else if (param == config.PredefinedParameters.ParameterPositionMinusZ)
                                value = -point.Z;

                            // The coordinate is returned as a number in project length units,
                            // rounded as the project shows it, so it compares by value.
                            return MyUnit.ConvertFromApiWithRounding(value, element.Document.GetUnits().GetFormatOptions(UnitType.UT_Length).DisplayUnits, UnitType.UT_Length, element.Document);
                        }
                        // Sort curves are built from the constructor's element list the first time
                        // this mark is requested, and are then reused for every later element.
                        if (param == config.PredefinedParameters.ParameterByModelLines)
                        {
                            if (config.SortCurves == null)
                                config.PickSortCurves(_elements);
                            return config.GetPickSortCurvesDataMark(element);
                        }
                        // If the element has no host, control passes through the checks below,
                        // none of which match, and the method returns null.
                        if (param == config.PredefinedParameters.ParameterHostLevel)
                        {
                            var host = ElementInfoCS.GetHostElement(element);
                            if (host != null)
                                return new ElementInfoCS(host).Level;
                        }
                        // Each branch from here on swallows any exception, so a failing level or
                        // room lookup yields null instead of stopping the read.
                        if (param == config.PredefinedParameters.ParameterLevelName)
                        {
                            try
                            {
                                return LevelUtils.GetLevelName(element);
                            }
                            catch (Exception)
                            {
                            }
                        }
                        else if (param == config.PredefinedParameters.ParameterLevelNumber)
                        {
                            try
                            {
                                string levelName = LevelUtils.GetLevelName(element);
                                if (levelName != null)
                                {
                                    string number = "";
                                    bool containsNumber = false;
                                    // Takes the last run of digits and minus signs in the level
                                    // name by scanning backwards. 'Level 12' gives 12, 'Level 2
                                    // East' gives 2 and 'L-3' gives -3. A name with no digits, or
                                    // a run such as '1-2', fails to parse and returns null.
                                    for (int i = levelName.Length - 1; i >= 0; i--)
                                    {
                                        char c = levelName[i];
                                        if (Char.IsNumber(c) || c == '-')
                                        {
                                            number = c + number;
                                            containsNumber = true;
                                        }
                                        else if (containsNumber)
                                            break;
                                    }
                                    int levelNumber = 0;
                                    if (Int32.TryParse(number, out levelNumber))
                                        return levelNumber;
                                    else return null;
                                }
                            }catch(Exception)
                            {

                            }
                        }
                        else if (param == config.PredefinedParameters.ParameterElementUniqueId)
                        {
                            try
                            {
                                return element.UniqueId;
                            }catch(Exception)
                            {
                            }
                        }
                        else if (param == config.PredefinedParameters.ParameterLevelElevation)
                        {
                            try
                            {
                                var level = LevelUtils.GetLevel(element);
                                // The elevation is converted with the document's length units and
                                // rounded to 2 decimal places.
                                if (level != null) return Math.Round(MyUnit.CovertFromAPI(level.Document, UnitType.UT_Length, level.Elevation), 2);
                            }
                            catch (Exception)
                            {
                            }
                        }
                        else if (param == config.PredefinedParameters.ParameterRoomName
                                 || param == config.PredefinedParameters.ParameterRoomNumber
                                 || param == config.PredefinedParameters.ParameterRoomId)
                        {
                            try
                            {
                                // A space comes from a Space element itself, from a family
                                // instance's Space property, or, for an Area, from the space at
                                // its location point. The Area lookup uses the element's phase
                                // when one is found and the overload without a phase otherwise.
                                Space space = null;
                                if (element is Space)
                                    space = element as Space;

                                if (element is FamilyInstance)
                                {
                                    //element must be in space to get val
                                    FamilyInstance fi = element as FamilyInstance;
                                    try
                                    {
                                        if (fi.Space != null)
                                            space = fi.Space;
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    
                                }
                                if (element is Area)
                                    if (element.Location is LocationPoint)
                                    {
                                        var phase = PhaseUtils.GetPhase(element);
                                        if (phase != null)
                                            space = element.Document.GetSpaceAtPoint((element.Location as LocationPoint).Point, phase);
                                        else
                                            space = element.Document.GetSpaceAtPoint((element.Location as LocationPoint).Point);
                                    }
                                // A room found directly for the element, possibly through the
                                // linked documents, wins. Only when none is found does the space
                                // supply its room or, failing that, its associated room number or
                                // name. In that fallback a room id is not available and yields
                                // null.
                                Room room = ElementInfoCS.GetRoom(element, linkedDocuments, false);
                                
                                if (room == null && space != null)
                                {
                                    if (space.Room != null)
                                        room = space.Room;
                                    else
                                    {
                                        if (param == config.PredefinedParameters.ParameterRoomNumber)
                                        {
                                            var par = ParameterUtils.GetParameter(space, BuiltInParameter.SPACE_ASSOC_ROOM_NUMBER);
                                            if (par != null)
                                                return par.AsString();
                                        }
                                        else if (param == config.PredefinedParameters.ParameterRoomName)
                                        {
                                            var par = ParameterUtils.GetParameter(space, BuiltInParameter.SPACE_ASSOC_ROOM_NAME);
                                            if (par != null)
                                                return par.AsString();
                                        }
                                    }
                                }
                                
                                if (room != null)
                                {
                                    // The room id is returned as a string, unlike the numeric
                                    // ElementId values produced above.
                                    if (param == config.PredefinedParameters.ParameterRoomId)
                                        return room.Id.IntegerValue.ToString();
                                    else if (param == config.PredefinedParameters.ParameterRoomNumber)
                                    {
                                        var par = ParameterUtils.GetParameter(room, BuiltInParameter.ROOM_NUMBER);
                                        if (par != null)
                                            return par.AsString();
                                    }
                                    else if (param == config.PredefinedParameters.ParameterRoomName)
                                    {
                                        var par = ParameterUtils.GetParameter(room, BuiltInParameter.ROOM_NAME);
                                        if (par != null)
                                            return par.AsString();
                                    }

                                }
                            }
                            catch (Exception)
                            {

                            }
                        }
                        else if (param == config.PredefinedParameters.ParameterToRoomName
                                 || param == config.PredefinedParameters.ParameterFromRoomNumber
                                 || param == config.PredefinedParameters.ParameterFromRoomName
                                 || param == config.PredefinedParameters.ParameterToRoomNumber)
                        {
                            try
                            {
                                // From and to rooms are read only for family instances, in the
                                // phase returned for the instance. Other elements yield null.
                                if (element is FamilyInstance)
                                {
                                    var fi = element as FamilyInstance;
                                    Room room = null;
                                    var phase = PhaseUtils.GetPhase(fi);
                                    
                                    if (param == config.PredefinedParameters.ParameterFromRoomNumber || param == config.PredefinedParameters.ParameterFromRoomName)
                                    {
                                        room = fi.get_FromRoom(phase);
                                    }

                                    if (param == config.PredefinedParameters.ParameterToRoomNumber || param == config.PredefinedParameters.ParameterToRoomName)
                                    {
                                        room = fi.get_ToRoom(phase);
                                    }

                                    if (room != null)
                                    {
                                        if (param == config.PredefinedParameters.ParameterFromRoomNumber || param == config.PredefinedParameters.ParameterToRoomNumber)
                                        {
                                            var par = ParameterUtils.GetParameter(room, BuiltInParameter.ROOM_NUMBER);
                                            if (par != null)
                                                return par.AsString();
                                        }
                                        else if (param == config.PredefinedParameters.ParameterFromRoomName || param == config.PredefinedParameters.ParameterToRoomName)
                                        {
                                            var par = ParameterUtils.GetParameter(room, BuiltInParameter.ROOM_NAME);
                                            if (par != null)
                                                return par.AsString();
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        break;
                }
                #endregion
            }
            return null;
        }

        /// <summary>
        /// Returns null for an element without a location or with one that is neither a point nor a
        /// curve, which makes every position parameter null.
        /// </summary>
        private static XYZ GetElementLocationPoint(Element element)
        {
            XYZ point = null;

            if (element.Location != null)
            {
                if (element.Location is LocationPoint)
                    point = (element.Location as LocationPoint).Point;
                else if (element.Location is LocationCurve)
                    point = CurveUtils.GetEndPoint((element.Location as LocationCurve).Curve, 0);
            }
            return point;
        }
    }
}
