namespace MeldaBex.ElementExtentions.StorageClasses.CNC.DataClasses
{
    /// <summary>
    /// The operation a CNC command performs on the part.
    /// </summary>
    public enum CncCommand
    {
        None,
        Raceway,
    }
}
