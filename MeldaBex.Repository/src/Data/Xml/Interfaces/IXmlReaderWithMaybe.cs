/*
 * Contract for reading and writing one T inside files named on each call, with reads returning
 * Maybe.
 */
using System.Collections.Generic;
using MeldaBex.Repository.Common;

namespace MeldaBex.Repository.Data.Xml.Interfaces
{
    public interface IXmlReaderWithMaybe<T>
    {
        List<T> DeserializeItems(IEnumerable<string> fullPaths);
        Maybe<T> DeserializeItem(string fullPath);
        void SerializeItem(T item, string fullPath);
    }
}
