/*
 * Declares an analyzer built from swappable parts: a source of beams for a document, a multi
 * filter, a beam parser, a connected-beams collector and a position parameter accessor. These are
 * set as properties before CalculatePositions is called, which returns a bool.
 */
using System.Collections.Generic;
using MeldaBex.CommonControls.Filtering.Interfaces;
using MeldaBex.CommonControls.ValueProviders.Interfaces;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using Autodesk.Revit.DB;

namespace MeldaBex.GeometryAnalyzer.Analyzers.PositionAnalyzers.BeamPositionAnalyzer
{
  public interface IBeamsPositionAnalyzer
    {
        IValueProvider<Document, List<Element>> BeamsProvider { get; set; }

        IMultiCompositionFilter<Element> MultiFilter { get; set; }

        IConnectedParsedBeamsCollector ConnectedBeamsCollector { get; set; }
        
        IBeamParser BeamsParser { get; set; }
        IValueGeterAndSetter<Element, object> PostionParameterProvider { get; set; }

        bool CalculatePositions();
    }
}
