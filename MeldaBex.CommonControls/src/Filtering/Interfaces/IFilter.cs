namespace MeldaBex.CommonControls.Filtering.Interfaces
{
    /// <summary>
    /// Interface of an object that can test if elements are belong
    /// to the category that is checking.
    /// </summary>
    public interface IFilter<T>
    {
        string Name { get; set; }
        string Guid { get; set; }
        /// <summary>
        /// Returns true only when the item passes this filter's test.
        /// </summary>
        bool Belongs(T item);
    }
}
