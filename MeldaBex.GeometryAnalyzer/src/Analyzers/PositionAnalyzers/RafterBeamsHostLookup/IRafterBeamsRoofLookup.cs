/*
 * Declares a lookup that links rafter beams to roofs. Beams and roofs each have their own document
 * provider and multi filter. Beams also have a parser, and a factory builds an element filter from
 * one parsed beam. Two element parameter accessors cover the host marks, and SearchAndWriteHostId
 * reports its outcome as a bool.
 */
using System.Collections.Generic;
using MeldaBex.Repository.Data.Factory.Interfaces;
using MeldaBex.CommonControls.Filtering.Interfaces;
using MeldaBex.CommonControls.ValueProviders.Interfaces;
using MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using Autodesk.Revit.DB;

namespace MeldaBex.GeometryAnalyzer.Analyzers.PositionAnalyzers.RafterBeamsHostLookup
{
    public interface IRafterBeamsRoofLookup
    {
        IValueProvider<Document, List<Element>> BeamsProvider { get; set; }

        IMultiCompositionFilter<Element> MultiRafterBeamsFilter { get; set; }

        IBeamParser BeamsParser { get; set; }
        IValueProvider<Document, List<Element>> RoofProvider { get; set; }

        IMultiCompositionFilter<Element> MultiRoofsFilter { get; set; }

        IValueGeterAndSetter<Element, object> BeamRoofHostMarkParameterProvider { get; set; }
        IValueGeterAndSetter<Element, object> HostMarkParameterProvider { get; set; }

        IFactory<ICompositionFilter<Element>,IParsedBeam> RoofBelongsToBeamFilterFactory { get; set; }

        bool SearchAndWriteHostId();
    }
}
