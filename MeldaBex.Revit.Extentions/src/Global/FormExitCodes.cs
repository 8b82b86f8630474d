namespace MeldaBex.Global
{
    /// <summary>How a tool's dialog ended.</summary>
    public enum FormExitCodes { OK, CANCEL, CONFIG_GENERATED }
}
