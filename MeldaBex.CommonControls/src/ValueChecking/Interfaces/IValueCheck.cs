namespace MeldaBex.CommonControls.ValueChecking.Interfaces
{
    /// <summary>
    /// Ivalue checker interface
    /// </summary>
    public interface IValueCheck <T>
    {
        string CheckMessage { get; set; }
        /// <summary>
        /// Returns false when the value fails the check.
        /// </summary>
        bool CheckValue(T val);
    }
}
