namespace MeldaBex.Revit.Extentions.BID.WallJoins.Enums
{
    /// <summary>
    /// Start and End are the location curve's end indices (0 and 1); Midlle stands for the walls
    /// joined into the wall's side. The names are stored in models, so they stay as they are.
    /// </summary>
    public enum WallEndType
    {
        Start = 0,
        End = 1,
        Midlle = 2
    }
}
