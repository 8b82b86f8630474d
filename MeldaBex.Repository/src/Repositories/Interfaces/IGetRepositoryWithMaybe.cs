/*
 * Read side of a repository: all items, or one by id.
 */
using System.Collections.Generic;
using MeldaBex.Repository.Common;

namespace MeldaBex.Repository.Repositories.Interfaces
{
    public interface IGetRepositoryWithMaybe<T>
    {
        List<T> Load();
        Maybe<T> Load(string id);
    }
}
