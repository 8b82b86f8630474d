namespace MeldaBex.GeometryAnalyzer.HostModel
{
    /// <summary>Which layer of a host a face belongs to.</summary>
    public enum LayerType
    {
        Undefined,
        Exterior,
        Core,
        Interior
    };
}
