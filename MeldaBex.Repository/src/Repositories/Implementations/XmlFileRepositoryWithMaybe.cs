/*
 * Adapts a Maybe-returning reader to a repository bound to one file path, which every load, save
 * and delete uses.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MeldaBex.Repository.Common;
using MeldaBex.Repository.Data.Factory.Interfaces;
using MeldaBex.Repository.Data.Xml.Interfaces;
using MeldaBex.Repository.Repositories.Interfaces;

namespace MeldaBex.Repository.Repositories.Implementations
{
    public class XmlFileRepositoryWithMaybe<T> : IRepositoryWithMaybe<T>
    {
        public string RepositoryFullPath { get; private set; }
        private IXmlReaderWithMaybe<T> _xmlReader;

        public XmlFileRepositoryWithMaybe(string repositoryFullPath, IXmlReaderWithMaybe<T> xmlReader)
        {
            this.RepositoryFullPath = repositoryFullPath;
            this._xmlReader = xmlReader;
        }

        public List<T> Load()
        {
            // The list holds zero or one item, taken from the Maybe.
            return Load(Path.GetFileNameWithoutExtension(RepositoryFullPath)).ToList();
        }

        public Maybe<T> Load(string id)
        {
            // id is not used: every call reads RepositoryFullPath.
            return _xmlReader.DeserializeItem(RepositoryFullPath);
        }

        /// <summary>
        /// Deletes the file at the path Save and Load use.
        /// </summary>
        public void Delete(T configuration)
        {
            var fullPath = RepositoryFullPath;

            if (File.Exists(fullPath))
            {
                File.Delete(fullPath);
            }
        }

        public void Save(T configuration)
        {
            // Errors from SerializeItem, such as a missing target file, propagate to the caller.
            _xmlReader.SerializeItem(configuration, RepositoryFullPath);
        }
    }
}
