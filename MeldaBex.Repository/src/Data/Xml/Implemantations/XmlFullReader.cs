/*
 * Reads and writes a whole XML file as one object of type T with XmlSerializer, at a path fixed
 * when the reader is built. Reading turns file and parse errors into null, and writing turns write
 * errors into false.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using MeldaBex.Repository.Data.Xml.Interfaces;
using MeldaBex.Utilities;

namespace MeldaBex.Repository.Data.Xml.Implemantations
{
    public class XmlFullReader<T> : IXmlReader<T> where T : class
    {
        public string XmlFilePath { get; private set; }

        public XmlFullReader(string repositoryPath)
        {
            XmlFilePath = repositoryPath;
        }

        public T DeserializeItem()
        {
            var xmlSerializer = new XmlSerializer(typeof(T));

            T configuration = default(T);

            try
            {
                // A missing file is not an error: configuration stays null, and the repositories
                // take that as the cue to build defaults.
                if (InputOutputUtilities.FileExists(XmlFilePath))
                {
                    using (FileStream fs = new FileStream(XmlFilePath, FileMode.Open, FileAccess.Read))
                    using (XmlReader reader = XmlReader.Create(fs))
                    {
                        configuration = xmlSerializer.Deserialize(reader) as T;
                    }
                }
            }
            catch
            {
            }

            return configuration;
        }

        public bool SerializeItem(T item)
        {
            var xmlSerializer = new XmlSerializer(typeof(T));

            // The directory is made outside the try, so errors while creating it propagate instead
            // of becoming false.
            CreateDirectoryIfNotExist(XmlFilePath);

            try
            {
                // FileMode.Create truncates an existing file, so the whole object replaces the
                // earlier content.
                using (FileStream fs = new FileStream(XmlFilePath, FileMode.Create))
                {
                    xmlSerializer.Serialize(fs, item);
                }

                return true;
            }
            catch
            { }

            return false;
        }

        private void CreateDirectoryIfNotExist(string fullPath)
        {
            string directory = Path.GetDirectoryName(fullPath);
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
        }
    }
}
