namespace MeldaBex.Revit.Extentions.BID.WallJoins.Enums
{
    /// <summary>
    /// What a disjoined end does: it stops the gap short of the walls it was joined to, or runs the
    /// gap past them.
    /// </summary>
    public enum WallShorteningType
    {
        LenthenOneEnd,
        ShorthenOneEnd
    }
}
