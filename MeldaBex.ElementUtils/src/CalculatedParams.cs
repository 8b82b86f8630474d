using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;

namespace MeldaBex.ElementUtils
{
    public static class CalculatedParams
    {       
        /// <summary>
        /// Resolves a calculated parameter by name and returns a Level, a Parameter, a boxed double
        /// or null, depending on the case. Names outside the switch give null unless
        /// defaultToNative asks for the element's own instance or type parameter. Any exception
        /// thrown during the lookup is swallowed and gives null.
        /// </summary>
        public static object GetCalculatedParameter(this Element e, string Name, bool defaultToNative = false)
        {
            try
            {
                // The middle point is computed before the switch for every name, so a failure here
                // makes even "Level" or "Department" return null through the catch.
                XYZ SpacialMiddlePoint = Geometry.LocationUtils.GelLocationMiddlePoint(e);
                switch (Name)
                {
                    case "Level":
                        return (e.GetLevel());

                    case "Department":
                        // If no room is found, GetRoom returns null and GetParameter answers a
                        // null element with null.
                        return (e.GetRoom().GetParameter(BuiltInParameter.ROOM_DEPARTMENT));

                    case "Room Type":
                        return (e.GetRoom().GetParameter(BuiltInParameter.ROOM_TYPE));

                    case "Room Name":
                        // A room asked for its own name reads its own parameter. Any other element
                        // goes through GetRoom to find the room that contains it.
                        if (e is Autodesk.Revit.DB.Architecture.Room)
                        {
                            return (e.GetParameter("Name"));
                        }
                        return (e.GetRoom().GetParameter("Name"));

                    case "Room Number":
                        if (e is Autodesk.Revit.DB.Architecture.Room)
                        {
                            return (e.GetParameter("Number"));
                        }
                        return (e.GetRoom().GetParameter("Number"));
                    // Spaces follow the same pattern as rooms: a space reads its own Name or
                    // Number, and any other element is resolved through GetSpace.
                    case "Space Name":
                        if (e is Autodesk.Revit.DB.Mechanical.Space)
                        {
                            return (e.GetParameter("Name"));
                        }
                        return (e.GetSpace().GetParameter("Name"));
                    case "Space Number":
                        if (e is Autodesk.Revit.DB.Mechanical.Space)
                        {
                            return (e.GetParameter("Number"));
                        }
                        return (e.GetSpace().GetParameter("Number"));
                    case "Zone Name":
                        // Both the space and its zone may be missing, so each is checked before
                        // the zone's name is read; if either is absent the result is null.
                        Autodesk.Revit.DB.Mechanical.Space sp = e.GetSpace();
                        if (sp != null && sp.Zone != null)
                        {
                            return (sp.Zone.GetParameter("Name"));
                        }
                        return null;

                    // Coordinates come back as a boxed double, for example 10.0 for the X of a
                    // point (10, 5, 0). When no middle point was found, the point itself is
                    // returned, which is null at that stage.
                    case "Coordinate_X":
                        if (SpacialMiddlePoint != null)
                        {
                            return (SpacialMiddlePoint.X);
                        }
                        return (SpacialMiddlePoint);
                    case "Coordinate_Y":
                        if (SpacialMiddlePoint != null)
                        {
                            return (SpacialMiddlePoint.Y);
                        }
                        return (SpacialMiddlePoint);
                    case "Coordinate_Z":
                        if (SpacialMiddlePoint != null)
                        {
                            return (SpacialMiddlePoint.Z);
                        }
                        return (SpacialMiddlePoint);

                    // C# matches string cases exactly and case-sensitively, so "level" lands here
                    // rather than in the "Level" case.
                    default:
                        if (defaultToNative)
                        {
                            return (e.GetParameter_InstanceOrType(Name));
                        }
                        return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Returns the element whose id is stored in the host id parameter, or null when the
        /// element has no such parameter.
        /// </summary>
        public static Element GetHost(this Element element)
        {       
            Parameter param = element.GetParameter(BuiltInParameter.HOST_ID_PARAM);
            if (param == null)
            {
                return null;
            }
            // Document.GetElement gives null for an id that matches no element, so this also
            // yields null when the stored id points nowhere.
            return element.Document.GetElement(param.AsElementId());
        }  
        /// <summary>
        /// For an element outside any assembly, AssemblyInstanceId matches no element and the
        /// lookup returns null.
        /// </summary>
        public static Element GetAssembly(this Element element)
        {
            return element.Document.GetElement(element.AssemblyInstanceId);
        }

        /// <summary>
        /// Tries three probes in turn and stops at the first room found: the family instance's
        /// calculation point, then a door or window's to/from points, then the middle of the
        /// bounding box. Elements that are not family instances skip straight to the bounding box
        /// step.
        /// </summary>
        public static Autodesk.Revit.DB.Architecture.Room GetRoom(this Element e)
        {
            XYZ pt = GetSpacialPoint(e);
            Autodesk.Revit.DB.Architecture.Room rm = null;
            if (pt != null)
            {
                rm = e.Document.GetRoomAtPoint(pt); //room is number, phase, level
            }
            if (rm == null)
            {
                //maybe it's a door or window
                rm = GetWindowDoorRoom(e);
            }
            if (rm == null)
            {
                pt = Geometry.BoundingBoxUtils.GetBoundingBoxMidPoint(e);
                if (pt != null)
                {
                    rm = e.Document.GetRoomAtPoint(pt); //room is number, phase, level
                }
            }
            return rm;
        }
        /// <summary>
        /// Finds a room for family instances that carry from/to calculation points, such as doors
        /// and windows; it returns null for anything else.
        /// </summary>
        public static Autodesk.Revit.DB.Architecture.Room GetWindowDoorRoom(this Element e)
        {
            if (e is FamilyInstance)
            {
                FamilyInstance famInst = (e as FamilyInstance);
                if (famInst.HasSpatialElementFromToCalculationPoints)
                {
                    IList<XYZ> pts = famInst.GetSpatialElementFromToCalculationPoints();
                    // Index 1 is the "to" point and index 0 the "from" point. The room on the to
                    // side wins, and the from side is checked only when the to point lies in no
                    // room.
                    XYZ maybeRoom = pts[1];
                    XYZ checkRoomPt = pts[0];
                    Autodesk.Revit.DB.Architecture.Room rm = e.Document.GetRoomAtPoint(maybeRoom);
                    if (rm == null)
                    {
                        //could be checkroompt
                        return e.Document.GetRoomAtPoint(checkRoomPt);
                    }
                    return rm;
                }
            }
            return null;
        }
        /// <summary>
        /// Does the same lookup as GetWindowDoorRoom but against spaces, trying the to point first
        /// and then the from point.
        /// </summary>
        public static Autodesk.Revit.DB.Mechanical.Space GetWindowDoorSpace(this Element e)
        {
            if (e is FamilyInstance)
            {
                FamilyInstance famInst = (e as FamilyInstance);
                if (famInst.HasSpatialElementFromToCalculationPoints)
                {
                    IList<XYZ> pts = famInst.GetSpatialElementFromToCalculationPoints();
                    XYZ maybeRoom = pts[1];
                    XYZ checkRoomPt = pts[0];
                    Autodesk.Revit.DB.Mechanical.Space rm = e.Document.GetSpaceAtPoint(maybeRoom);
                    if (rm == null)
                    {
                        //could be checkroompt
                        return e.Document.GetSpaceAtPoint(checkRoomPt);
                    }
                    return rm;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the instance's spatial calculation point, or null for elements that are not
        /// family instances and for families without one. GetRoom and GetSpace use it as their
        /// first probe.
        /// </summary>
        public static XYZ GetSpacialPoint(this Element e)
        {
            if (e is FamilyInstance)
            {
                FamilyInstance famInst = (e as FamilyInstance);
                if (famInst.HasSpatialElementCalculationPoint)
                {
                    return (famInst.GetSpatialElementCalculationPoint());
                }
            }
            return null;
        }


        /// <summary>
        /// Unlike GetRoom, a found calculation point ends the search. If no space lies at that
        /// point, the method returns null without trying the from/to points or the bounding box.
        /// </summary>
        public static Autodesk.Revit.DB.Mechanical.Space GetSpace(this Element e)
        {
            XYZ pt = GetSpacialPoint(e);
            if (pt != null)
            {
                return (e.Document.GetSpaceAtPoint(pt)); //space is number, phase, and level
            }
            // This is reached only when the element has no calculation point. The from/to points
            // are tried next, and then the middle of the bounding box.
            Autodesk.Revit.DB.Mechanical.Space rm = GetWindowDoorSpace(e);
            if (rm == null)
            {
                pt = Geometry.BoundingBoxUtils.GetBoundingBoxMidPoint(e);
                if (pt != null)
                {
                    rm = e.Document.GetSpaceAtPoint(pt); //space is number, phase, and level
                }
            }
            return rm;
        }

        /// <summary>
        /// Uses the room on the "to" side (point index 1) only, with no fallback to the "from"
        /// side. It returns null for elements without from/to points or when the point is in no
        /// room.
        /// </summary>
        public static Autodesk.Revit.DB.Architecture.Room GetWindowDoorRoomTo(this Element e)
        {
            if (e is FamilyInstance)
            {
                FamilyInstance famInst = (e as FamilyInstance);
                if (famInst.HasSpatialElementFromToCalculationPoints)
                {
                    XYZ maybeRoom = famInst.GetSpatialElementFromToCalculationPoints()[1];
                    return e.Document.GetRoomAtPoint(maybeRoom);
                }
            }
            return null;
        }
        /// <summary>
        /// Mirrors GetWindowDoorRoomTo but reads the "from" point at index 0.
        /// </summary>
        public static Autodesk.Revit.DB.Architecture.Room GetWindowDoorRoomFrom(this Element e)
        {
            if (e is FamilyInstance)
            {
                FamilyInstance famInst = (e as FamilyInstance);
                if (famInst.HasSpatialElementFromToCalculationPoints)
                {
                    XYZ maybeRoom = famInst.GetSpatialElementFromToCalculationPoints()[0];
                    return e.Document.GetRoomAtPoint(maybeRoom);
                }
            }
            return null;
        }
    }
}
