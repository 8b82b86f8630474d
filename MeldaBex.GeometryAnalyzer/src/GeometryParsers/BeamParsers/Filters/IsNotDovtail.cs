/*
 * Filter that accepts elements not recognized as dovetail elements; when the check throws, the
 * element is rejected.
 */
using MeldaBex.CommonControls.Filtering.Interfaces;
using MeldaBex.GeometryAnalyzer.Utils;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using System;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Filters
{
	public class IsNotDovtail : IFilter<Element>
	{
		public string Guid { get; set; } 
		public string Name { get; set; } 

		public bool Belongs(Element item)
		{
			try
			{
				return !(item as FamilyInstance).IsDovtailElement();
			}
			catch
			{ }
			return false;
		}
	}
}
