/*
 * Tests an item against a criteria item of the same type T.
 */
namespace MeldaBex.CommonControls.Filtering.Interfaces
{
    /// <summary>
    /// Interface
    /// </summary>
    public interface ISearchFilter<T>
    {
        string Name { get; set; }
        string Guid { get; set; }

        bool Belongs(T item, T criteria);
    }
}
