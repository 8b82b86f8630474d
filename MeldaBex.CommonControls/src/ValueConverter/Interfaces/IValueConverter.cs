namespace MeldaBex.CommonControls.ValueConverter.Interfaces
{
    /// <summary>
    /// Interface that converts values
    /// </summary>
    /// <typeparam name="To">type to convert to</typeparam>
    /// <typeparam name="Tin">input value type</typeparam>
    public interface IValueConverter<To, Tin>
    {
        /// <summary>
        /// Convert the value from tin to "To"
        /// </summary>
        /// <param name="val">the value to convert</param>
        To Convert(Tin val);
    }
}
