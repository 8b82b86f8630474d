namespace MeldaBex.GeometryAnalyzer.Enums
{
    /// <summary>
    /// How a cut runs: straight up, slanted, or towards the left or right end of the beam.
    /// </summary>
    public enum VectorDirection
    {
        Vertical,
        Diagonal,
        Left,
        Right
    };
}
