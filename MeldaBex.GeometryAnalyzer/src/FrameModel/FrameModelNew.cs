/*
 * Parses a list of beam family instances into parsed beams, then fills in each beam's connected
 * beams and its markings. GenerateFrame must run first, because both later passes iterate
 * FrameBeams and the connection pass checks each beam against the whole list.
 */
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using MeldaBex.Utilities;
using Autodesk.Revit.DB;
using System;
using System.CodeDom;
using System.Collections.Generic;

namespace MeldaBex.GeometryAnalyzer.FrameModel
{
	public class FrameModelNew
	{
		public Element Host { get; set; }
		public IBeamParser BeamGeometryParser { get; set; }
		public IConnectedParsedBeamsCollector ConnectedElementsCollector { get; set; }
		public List<IParsedBeam> FrameBeams { get; set; } = new List<IParsedBeam>();

		public FrameModelNew(IBeamParser beamGeometryParser, IConnectedParsedBeamsCollector connectedParsedBeamsCollector, Element frameHost)
		{
			if (beamGeometryParser == null || connectedParsedBeamsCollector == null || frameHost == null)
			{
				throw new ArgumentNullException();
			}
			Host = frameHost;
			BeamGeometryParser =beamGeometryParser;
			ConnectedElementsCollector = connectedParsedBeamsCollector;
		}
		/// <summary>
		/// Leaves the parser and collector null, so the generate and collect methods throw until
		/// those properties are set.
		/// </summary>
		public FrameModelNew()
		{}
		/// <summary>
		/// Returns false only for a null or empty list; beams the parser rejects are skipped, and
		/// results are appended to FrameBeams across calls.
		/// </summary>
		public bool GenerateFrame(List<FamilyInstance> frameBeams)
		{
			if (frameBeams.IsNullOrEmptyIList())
			{
				return false;
			}
			foreach(FamilyInstance fi in frameBeams)
			{
				IParsedBeam parsedBeam = BeamGeometryParser.Parse(fi, Transform.Identity);
				if (parsedBeam != null)
				{
					FrameBeams.Add(parsedBeam);
				}
			}
			return true;
		}
		public void CollectConnectedFrameBeams()
		{
			FrameBeams.ForEach(x =>
			{
				x.ConnectedBeams=ConnectedElementsCollector.GetBeamsIntersectingBeam(x, FrameBeams);
			});	
		}
		public void CollectMarkingInfo()
		{
			FrameBeams.ForEach(x =>
				{
				x.AdditionalCachedProperties["Markings"] = BeamGeometryParser.MarkingCollector.CalculateBeamMarkings(x);
				}
			);	
		}
	}
}
