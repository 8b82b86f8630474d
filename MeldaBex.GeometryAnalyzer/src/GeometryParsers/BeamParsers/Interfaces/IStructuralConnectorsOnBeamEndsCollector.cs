/*
 * Declares a void connector search on a parsed beam's ends.
 */
namespace MeldaBex.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces
{
    public interface IStructuralConnectorsOnBeamEndsCollector
    {
        void SearchForStructuralConnectorsOnBeamEnds(IParsedBeam parsedBeam);
    }
}
