/*
 * Repository contract keyed by file name, with bool results for writes.
 */
namespace MeldaBex.Repository.Repositories.Interfaces
{
    public interface IDirectoryRepository<T>
    {
        bool Save(string fileName, T item);
        T Load(string fileName);
        bool Delete(string fileName);
    }
}
