namespace MeldaBex.CommonControls.ValueProviders.Interfaces
{
    /// <summary>
    /// Setter of value interface
    /// </summary>
    public interface IValueSetter<T, TValue>
    {
        /// <summary>
        /// The result tells whether the value was written to the item.
        /// </summary>
        bool SetValue(T item, TValue value);
    }
}
