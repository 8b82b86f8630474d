/*
 * Repository contract for a single stored item, with bool results.
 */
namespace MeldaBex.Repository.Repositories.Interfaces
{
    public interface IRepository<T>
    {
        bool Save(T item);
        T Load();
        bool Delete();
    }
}
