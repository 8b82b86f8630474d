/*
 * A repository that keeps nothing: saves and deletes do nothing, and loads give an empty list or
 * None.
 */
using System.Collections.Generic;
using MeldaBex.Repository.Common;
using MeldaBex.Repository.Repositories.Interfaces;

namespace MeldaBex.Repository.Repositories.Implementations
{
    public class EmptyRepository<T> : IRepositoryWithMaybe<T>
    {
        public void Save(T item)
        { }

        public void Delete(T item)
        { }

        public List<T> Load()
        {
            // A new list on each call, so callers may change it freely.
            return new List<T>();
        }

        public Maybe<T> Load(string id)
        {
            return Maybe<T>.None();
        }
    }
}
