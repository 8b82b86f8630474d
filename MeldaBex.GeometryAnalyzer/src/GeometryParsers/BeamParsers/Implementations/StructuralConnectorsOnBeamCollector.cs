/*
 * Collects the elements that cut the beam by solid or void cuts or are hosted on it, keeps those
 * that pass the dovetail mortise filter and stores them on the beam, adding one DovtailMortise cut
 * per element.
 */
using MeldaBex.ElementExtentions;
using MeldaBex.ElementUtils;
using MeldaBex.Geometry;
using MeldaBex.Geometry.Comparers;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using MeldaBex.GeometryAnalyzer.Models;
using MeldaBex.GeometryAnalyzer.Utils;
using MeldaBex.Utilities;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;


namespace MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Implementations
{
	public class StructuralConnectorsOnBeamCollector : IStructuralConnectorsOnBeamCollector
	{
		public void SearchForStructuralConnectorsOnBeam(IParsedBeam parsedBeam)
		{
			// Any exception is swallowed, so the beam may keep stored connectors without all their
			// cuts.
			try
			{
				List<Element> cuttingElements = new List<Element>();
				cuttingElements.AddRange(parsedBeam.Beam.GetSolidCuttingElements());
				cuttingElements.AddRange(parsedBeam.Beam.GetInstanceVoidCuttingElements());
				cuttingElements.AddRange(parsedBeam.Beam.GetHostedElements());

				parsedBeam.StructuralConnectorsOnBeam(cuttingElements.FileterOutNotDovtailMortise());
				if (!parsedBeam.StructuralConnectorsOnBeam().IsNullOrEmptyIList())
				{
					parsedBeam.StructuralConnectorsOnBeam().ForEach(e => parsedBeam.Cuts.Add(new CutInfo() { CuttingElement = e, Type = Enums.CutType.DovtailMortise}));
				}
			}
			catch
			{ }
		}
	}
}
