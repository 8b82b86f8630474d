/*
 * Declares a void search for structural connectors on one parsed beam.
 */
using MeldaBex.GeometryAnalyzer.Models;
using Autodesk.Revit.DB;

namespace MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces
{
    public interface IStructuralConnectorsOnBeamCollector
    {
        void SearchForStructuralConnectorsOnBeam(IParsedBeam parsedBeam);
    }
}
