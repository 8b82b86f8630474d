namespace MeldaBex.CommonControls.ValueProviders.Interfaces
{
    /// <summary>
    /// Interface that provides a value
    /// </summary>
    /// <typeparam name="T">the type of object from which the value will be retrieved</typeparam>
    /// <typeparam name="TValue">the type of value that will be retrieved</typeparam>
    public interface IValueProvider<T, TValue>
    {
        /// <summary>
        /// Provide the value of the specified element
        /// </summary>
        /// <param name="item">the element</param>
        TValue Provide(T item);
    }
}
