using MeldaBex.ElementExtentions;
using MeldaBex.ElementUtils;
using MeldaBex.Geometry;
using MeldaBex.Geometry.Comparers;
using MeldaBex.GeometryAnalyzer.Enums;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using MeldaBex.GeometryAnalyzer.Models;
using MeldaBex.GeometryAnalyzer.Utils;
using MeldaBex.Utilities;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Implementations
{
    public class StructuralConnectorsOnBeamEndsCollector : IStructuralConnectorsOnBeamEndsCollector
    {
        public void SearchForStructuralConnectorsOnBeamEnds(IParsedBeam parsedBeam)
        {
            try

            { 	
				// search elements on the ends of the beams in bblm
				var elementsInBBLM = parsedBeam.Beam.GetElementsByBoundingBoxXYZ(true);
				if (!elementsInBBLM.IsNullOrEmptyIList())
				{
					// filter out elements that are not family instances
					elementsInBBLM.RemoveAll(x=>!(x is FamilyInstance));	
					// filter elements that cut current beam
					List<Element> cuttingElements = new List<Element>();
					cuttingElements.AddRange(parsedBeam.Beam.GetSolidCuttingElements());
					cuttingElements.AddRange(parsedBeam.Beam.GetInstanceVoidCuttingElements());
					cuttingElements.AddRange(parsedBeam.Beam.GetHostedElements());
					// Elements that already cut or are hosted by the beam are removed here, so
					// only connectors sitting at the ends remain as tenon candidates.
					elementsInBBLM.RemoveAll(x=>cuttingElements.Any(ce=>ce.UniqueId==x.UniqueId));
					XYZ lcStart = CurveUtils.GetEndPoint(parsedBeam.LC_by_Solids, 0);
					XYZ lcEnd = CurveUtils.GetEndPoint(parsedBeam.LC_by_Solids, 1);
					List<FamilyInstance> cottersOnParsedBeam = new List<FamilyInstance>();
					// Both end points of the solid-based location curve are needed; if either is
					// missing no end connections are assigned at all.
					if (lcStart != null && lcEnd != null)
					{	
						// if connection on the start of the beam
						var candidatesOnStart = FilteredElementCollectorUtils.GetFilteredElementCollectorByPointContains(parsedBeam.Beam.Document, lcStart, 0.01, GeneralUtils.ConvertToListOfIds(elementsInBBLM)).OfCategory(BuiltInCategory.OST_StructConnections).Cast<FamilyInstance>().ToList();
						// Only dovetail connectors are kept.
						candidatesOnStart = candidatesOnStart.FileterOutNotDovtailMortise();
						// if one hit we consider it as a dovetail on current beam
						if (!candidatesOnStart.IsNullOrEmptyIList())
						{
							// Exactly one hit is needed; when two or more connectors contain the
							// point, the end is treated as having no connection.
							if (candidatesOnStart.Count==1)
							{
								cottersOnParsedBeam.AddRange(candidatesOnStart);
								parsedBeam.StructuralConnectionOnStart(candidatesOnStart[0]);
								// The start of the location curve is recorded as the Left cut and
								// the end as the Right cut.
								parsedBeam.Cuts.Add(new CutInfo() { CuttingElement = candidatesOnStart[0], Position=CutPosition.Left, Type=CutType.DovtailTenon });
							}
						}
						// if connection on the end of the beam
						var candidatesOnEnd = FilteredElementCollectorUtils.GetFilteredElementCollectorByPointContains(parsedBeam.Beam.Document, lcEnd, 0.01, GeneralUtils.ConvertToListOfIds(elementsInBBLM)).OfCategory(BuiltInCategory.OST_StructConnections).Cast<FamilyInstance>().ToList();
						candidatesOnEnd = candidatesOnEnd.FileterOutNotDovtailMortise();
						// if one hit we consider it as a dovetail on current beam
						if (!candidatesOnEnd.IsNullOrEmptyIList())
						{
							if (candidatesOnEnd.Count==1)
							{
								cottersOnParsedBeam.AddRange(candidatesOnEnd);
								parsedBeam.StructuralConnectionOnEnd(candidatesOnEnd[0]);
								parsedBeam.Cuts.Add(new CutInfo() { CuttingElement = candidatesOnEnd[0], Position=CutPosition.Right, Type=CutType.DovtailTenon });
							}
						}
						// assign them to parsedBeam
						parsedBeam.StructuralConnectorsOnEnds(cottersOnParsedBeam);
					}
				}
            }
            catch
            { }
        }
    }
}
