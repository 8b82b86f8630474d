/*
 * Stores one object of type T per file in a directory, building a fresh reader for the combined
 * path through the injected factory on each call. A load that yields null can fall back to a
 * default object, which is then written back so later loads find it.
 */
using System.IO;
using MeldaBex.Repository.Data.Factory.Interfaces;
using MeldaBex.Repository.Data.Xml.Interfaces;
using MeldaBex.Repository.Repositories.Interfaces;

namespace MeldaBex.Repository.Repositories.Implementations
{
    public class XmlDirecotoryRepository<T> : IDirectoryRepository<T>
    {
        public string RepositoryFullPath { get; private set; }
        private IFactory<IXmlReader<T>, string> _xmlReaderFactory;
        private IFactory<T> _defaultSettingsProvider;

        public bool Save(string fileName, T configuration)
        {
            // Path.Combine returns a rooted fileName unchanged, so in that case RepositoryFullPath
            // is ignored.
            IXmlReader<T> reader = _xmlReaderFactory.Construct(Path.Combine(RepositoryFullPath, fileName));
            return reader.SerializeItem(configuration);
        }

        public XmlDirecotoryRepository(string repositoryFullPath, IFactory<IXmlReader<T>, string> xmlReaderFactory)
        {
            this.RepositoryFullPath = repositoryFullPath;
            this._xmlReaderFactory = xmlReaderFactory;
        }

        public XmlDirecotoryRepository(string repositoryFullPath, IFactory<IXmlReader<T>, string> xmlReaderFactory, IFactory<T> defaultSettingsProvider)
            : this(repositoryFullPath, xmlReaderFactory)
        {
            this._defaultSettingsProvider = defaultSettingsProvider;
        }


        public T Load(string fileName)
        {
            IXmlReader<T> reader = _xmlReaderFactory.Construct(Path.Combine(RepositoryFullPath, fileName));
            var item = reader.DeserializeItem();

            // Without a default provider, a null load is returned as is; with one, the result of
            // the write-back Save is not checked.
            if (item == null && _defaultSettingsProvider != null)
            {
                item = _defaultSettingsProvider.Construct();
                Save(fileName, item);
            }

            return item;
        }

        public bool Delete(string fileName)
        {
            var file = Path.Combine(RepositoryFullPath, fileName);
            if (File.Exists(file))
            {
                File.Delete(file);
                // Reports whether the file is really gone; a file that did not exist gives false.
                return !File.Exists(file);
            }
            else
            {
                return false;
            }
        }
    }
}
