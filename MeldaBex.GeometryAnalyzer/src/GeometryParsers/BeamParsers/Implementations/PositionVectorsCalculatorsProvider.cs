/*
 * Chooses a position vectors calculator by the element's category id from a dictionary given at
 * construction, and falls back to a new BeamPositionVectorsCalculator for any unlisted category.
 */
using MeldaBex.CommonControls.ValueProviders.Interfaces;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Implementations
{
	public class PositionVectorsCalculatorsProvider : IValueProvider<Element, IPositionVectorsCalculator>
	{
		public IPositionVectorsCalculator Provide(Element item)
		{
			if (_positionVectorsParsers.ContainsKey(item.Category.Id.IntegerValue))
				return _positionVectorsParsers[item.Category.Id.IntegerValue];
			else return new BeamPositionVectorsCalculator();
		}

		private Dictionary<int, IPositionVectorsCalculator> _positionVectorsParsers = new Dictionary<int, IPositionVectorsCalculator>();

		/// <summary>
		/// Keeps a reference to the caller's dictionary, so later changes to it change lookups;
		/// null is rejected.
		/// </summary>
		public PositionVectorsCalculatorsProvider(Dictionary<int, IPositionVectorsCalculator> positionVectorsParsers)
		{
			if (positionVectorsParsers == null)
			throw new ArgumentNullException();
			_positionVectorsParsers = positionVectorsParsers;
		}
	}
}
