/*
 * Stores one object of type T through a single injected reader and can replace a null load with a
 * default object that is saved back at once.
 */
using System.IO;
using MeldaBex.Repository.Data.Factory.Interfaces;
using MeldaBex.Repository.Data.Xml.Interfaces;
using MeldaBex.Repository.Repositories.Interfaces;

namespace MeldaBex.Repository.Repositories.Implementations
{
    public class XmlFileRepository<T> : IRepository<T>
    {
        /// <summary>
        /// Only Delete uses this path; loads and saves go wherever the reader was built to point.
        /// </summary>
        public string RepositoryFullPath { get; private set; }
        private IXmlReader<T> _xmlReader;
        private IFactory<T> _defaultSettingsProvider;

        public bool Save(T configuration)
        {
            return _xmlReader.SerializeItem(configuration);
        }

        public XmlFileRepository(string repositoryFullPath, IXmlReader<T> xmlReader)
        {
            this.RepositoryFullPath = repositoryFullPath;
            this._xmlReader = xmlReader;
        }

        public XmlFileRepository(string repositoryFullPath, IXmlReader<T> xmlReader, IFactory<T> defaultSettingsProvider)
            : this(repositoryFullPath, xmlReader)
        {
            this._defaultSettingsProvider = defaultSettingsProvider;
        }

        public T Load()
        {
            T item = _xmlReader.DeserializeItem();

            // With a reader such as XmlFullReader, null covers both a missing file and an
            // unreadable one, and both get the default.
            if (item == null && this._defaultSettingsProvider != null)
            {
                item = this._defaultSettingsProvider.Construct();
                this.Save(item);
            }

            return item;
        }

        public bool Delete()
        {
            if (File.Exists(RepositoryFullPath))
            {
                File.Delete(RepositoryFullPath);
                // True only if the file existed and is now gone.
                return !File.Exists(RepositoryFullPath);
            }
            else
            {
                return false;
            }
        }
    }
}
