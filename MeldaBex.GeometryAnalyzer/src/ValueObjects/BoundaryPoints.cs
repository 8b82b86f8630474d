namespace MeldaBex.GeometryAnalyzer.ValueObjects
{
    /// <summary>The corner points of a beam, kept on a parsed beam under "CornerPoints".</summary>
    public class BoundaryPoints
    {
    }
}
