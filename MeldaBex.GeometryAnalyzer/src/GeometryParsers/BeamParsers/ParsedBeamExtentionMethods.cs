/*
 * Extension methods on IParsedBeam. Some are read-only accessors for element dimensions, points of
 * the location line, and element parameters. The rest are get/set pairs that keep extra per-beam
 * data in AdditionalCachedProperties under fixed string keys. A getter returns a default (a new
 * empty list or null) when the dictionary is null or the key is missing. A setter writes without a
 * null check, so the dictionary must exist before any setter runs. A value stored under a key with
 * a different type reads back as null because of the `as` cast.
 */
using MeldaBex.ElementExtentions.StorageClasses.CNC;
using MeldaBex.ElementUtils;
using MeldaBex.Geometry;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using MeldaBex.GeometryAnalyzer.Models;
using MeldaBex.GeometryAnalyzer.ValueObjects;
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers
{
    public static class ParsedBeamExtentionMethods
    {
        /// <summary>
        /// b and h come from the beam element itself, not from the parsed solids or planes.
        /// </summary>
        public static double b(this IParsedBeam beam) => beam.Beam.GetB();
        public static double h(this IParsedBeam beam) => beam.Beam.GetBeamD();
        public static XYZ LoctionLineDirection(this IParsedBeam beam) => beam.LC_by_Solids.GetVectorOfCurve();
        /// <summary>
        /// Start and end are end points 0 and 1 of LC_by_Solids, so they follow the direction of
        /// that curve.
        /// </summary>
        public static XYZ Start_P_by_Solids(this IParsedBeam beam) => beam.LC_by_Solids.GetEndPoint(0);
        public static XYZ End_P_by_Solids(this IParsedBeam beam) => beam.LC_by_Solids.GetEndPoint(1);
        public static string BeamCNCPartNameOrId(this IParsedBeam beam) => CNCElementCollection.GetCNCPartNameOrId(beam.Beam);
        public static string BeamCNCPartNumberOrId(this IParsedBeam beam) => CNCElementCollection.GetCNCPartNumberOrId(beam.Beam);
        public static string BeamCNCPartNumber(this IParsedBeam beam) => beam.Beam.GetParameterValueString("CNC Part Number");
        /// <summary>
        /// Gives the "CNC Part Number" parameter as an int and falls back to the element id when
        /// the text is blank or not an integer, or when any exception is thrown. For example, "42"
        /// gives 42, while "A12" or whitespace gives the id.
        /// </summary>
        public static int BeamCNCPartNumberOrIdInteger(this IParsedBeam beam) 
        {
            try
            {
                int partNumber = beam.Beam.Id.IntegerValue;
                string str = beam.Beam.GetParameterValueString("CNC Part Number");
                // TryParse sets partNumber to 0 on failure, so the id must be restored here; when the
                // string is blank TryParse never runs and partNumber keeps the id.
                if (!string.IsNullOrWhiteSpace(str) && !int.TryParse(str, out partNumber))
                {
                    partNumber = beam.Beam.Id.IntegerValue;
                }
                return partNumber;
            }
            catch
            {
                return beam.Beam.Id.IntegerValue;
            }
        }
        /// <summary>
        /// Differs from the method above in its fallbacks: blank text or an exception gives -1, and
        /// non-numeric text gives the element id. For example, "" gives -1, "7" gives 7 and "X"
        /// gives the id.
        /// </summary>
        public static int BeamCNCPartNumberAsInt(this IParsedBeam beam)
        {
            try
            {
                int partNumber = -1;
                string str = beam.Beam.GetParameterValueString("CNC Part Number");
                // When str is blank, TryParse is skipped, so partNumber keeps its -1.
                if (!string.IsNullOrWhiteSpace(str) && !int.TryParse(str, out partNumber))
                {
                    partNumber = beam.Beam.Id.IntegerValue;
                }
                return partNumber;
            }
            catch
            {
                return -1;
            }
        }
        public static string FramingMemberType(this IParsedBeam beam) => beam.Beam.GetParameterValueString("Framing Member Type");
        public static string FramingMember(this IParsedBeam beam) => beam.Beam.GetParameterValueString("Framing Member");
        /// <summary>
        /// Uses the built-in host mark parameter first and reads "FM HostMemberSortMark" only when
        /// that is null or whitespace. The fallback value is returned as it is, even if it is blank
        /// as well.
        /// </summary>
        public static string HostMark(this IParsedBeam beam)
        {
            string hostMark = beam.Beam.GetParameterValueString(BuiltInParameter.REBAR_ELEM_HOST_MARK);
            if(string.IsNullOrWhiteSpace(hostMark))
            {
                hostMark = beam.Beam.GetParameterValueString("FM HostMemberSortMark");
            }
            return hostMark;
        }

        /// <summary>
        /// A missing key yields a new list that is not stored, so adding items to it changes
        /// nothing cached; the setter must be called to keep them.
        /// </summary>
        public static List<MarkingInfo> BeamMarkings(this IParsedBeam beam)
        {
            if (beam.AdditionalCachedProperties?.ContainsKey("Markings") ?? false)
            {
                return beam.AdditionalCachedProperties["Markings"] as List<MarkingInfo>;
            }
            return new List<MarkingInfo>();
        }
        /// <summary>
        /// A null argument is replaced by an empty list, so later reads through the getter get a
        /// list rather than null.
        /// </summary>
        public static void BeamMarkings(this IParsedBeam beam, List<MarkingInfo> markings)
        {
            if (markings == null)
            {
                markings = new List<MarkingInfo>();
            }
            beam.AdditionalCachedProperties["Markings"] = markings;
        }

        /// <summary>
        /// Returns null when no frame vectors were stored, so callers must handle a beam that has
        /// not had them assigned.
        /// </summary>
        public static FrameVectorBase FrameVectors(this IParsedBeam beam)
        {
            if (beam.AdditionalCachedProperties?.ContainsKey("FrameVectors") ?? false)
            {
                return beam.AdditionalCachedProperties["FrameVectors"] as FrameVectorBase;
            }
            return null;
        }
        /// <summary>
        /// Stores the argument as given, including null; a stored null reads back as null because
        /// the key then exists.
        /// </summary>
        public static void FrameVectors(this IParsedBeam beam, FrameVectorBase frameVectors)
        {
            beam.AdditionalCachedProperties["FrameVectors"] = frameVectors;
        }

        /// <summary>
        /// Returns null when no corner points were stored or the stored value is not
        /// BoundaryPoints.
        /// </summary>
        public static BoundaryPoints CornerPoints(this IParsedBeam beam)
        {
            if (beam.AdditionalCachedProperties?.ContainsKey("CornerPoints") ?? false)
            {
                return beam.AdditionalCachedProperties["CornerPoints"] as BoundaryPoints;
            }
            return null;
        }
        public static void CornerPoints(this IParsedBeam beam, BoundaryPoints boundaryPoints)
        {
            beam.AdditionalCachedProperties["CornerPoints"] = boundaryPoints;
        }

        /// <summary>
        /// Start and end connections are stored under separate keys, so setting one leaves the
        /// other unchanged.
        /// </summary>
        public static FamilyInstance StructuralConnectionOnStart(this IParsedBeam beam)
        {
            if (beam.AdditionalCachedProperties?.ContainsKey("StructuralConnectionOnStart") ?? false)
            {
                return beam.AdditionalCachedProperties["StructuralConnectionOnStart"] as FamilyInstance;
            }
            return null;
        }
        public static void StructuralConnectionOnStart(this IParsedBeam beam, FamilyInstance connector)
        {
            beam.AdditionalCachedProperties["StructuralConnectionOnStart"] = connector;
        }

        public static FamilyInstance StructuralConnectionOnEnd(this IParsedBeam beam)
        {
            if (beam.AdditionalCachedProperties?.ContainsKey("StructuralConnectionOnEnd") ?? false)
            {
                return beam.AdditionalCachedProperties["StructuralConnectionOnEnd"] as FamilyInstance;
            }
            return null;
        }
        public static void StructuralConnectionOnEnd(this IParsedBeam beam, FamilyInstance connector)
        {
            beam.AdditionalCachedProperties["StructuralConnectionOnEnd"] = connector;
        }

        /// <summary>
        /// Like BeamMarkings, a missing key gives a fresh, unstored empty list.
        /// </summary>
        public static List<FamilyInstance> StructuralConnectorsOnEnds(this IParsedBeam beam)
        {
            if (beam.AdditionalCachedProperties?.ContainsKey("StructuralConnectorsOnEnds") ?? false)
            {
                return beam.AdditionalCachedProperties["StructuralConnectorsOnEnds"] as List<FamilyInstance>;
            }
            return new List<FamilyInstance>();
        }
        /// <summary>
        /// Unlike the markings setter, null is stored as is, and the getter then returns null
        /// instead of an empty list.
        /// </summary>
        public static void StructuralConnectorsOnEnds(this IParsedBeam beam, List<FamilyInstance> structuralConnectorsOnEnds)
        {
            beam.AdditionalCachedProperties["StructuralConnectorsOnEnds"] = structuralConnectorsOnEnds;
        }

        /// <summary>
        /// A missing key returns a new empty list, so callers can iterate without a null check
        /// unless null was stored.
        /// </summary>
        public static List<FamilyInstance> StructuralConnectorsOnBeam(this IParsedBeam beam)
        {
            if (beam.AdditionalCachedProperties?.ContainsKey("StructuralConnectorsOnBeam") ?? false)
            {
                return beam.AdditionalCachedProperties["StructuralConnectorsOnBeam"] as List<FamilyInstance>;
            }
            return new List<FamilyInstance>();
        }
        /// <summary>
        /// Replaces any list stored before under this key rather than merging with it.
        /// </summary>
        public static void StructuralConnectorsOnBeam(this IParsedBeam beam, List<FamilyInstance> structuralConnectorsOnBeam)
        {
            beam.AdditionalCachedProperties["StructuralConnectorsOnBeam"] = structuralConnectorsOnBeam;
        }
    }
}
