/*
 * Reads and writes objects of type T as whole XML files, one object per file, at paths given on
 * each call. DeserializeItems reads each path through DeserializeItem and collects the values it
 * yields, and SerializeItem creates the target directory before writing.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using MeldaBex.Repository.Common;
using MeldaBex.Repository.Data.Xml.Interfaces;

namespace MeldaBex.Repository.Data.Xml.Implemantations
{
    public class XmlFullReaderWithMaybe<T> : IXmlReaderWithMaybe<T> where T : class
    {
        public string RepositoryPath { get; private set; }

        public XmlFullReaderWithMaybe(string repositoryPath)
        {
            RepositoryPath = repositoryPath;
        }

        public List<T> DeserializeItems(IEnumerable<string> fullPaths)
        {
            var configurations = new List<T>();

            // Paths are read one at a time, so the list keeps the input order.
            foreach (var path in fullPaths)
            {
                this.DeserializeItem(path).Do(c => configurations.Add(c));
            }

            return configurations;
        }

        /// <summary>
        /// Missing file gives None; a file that fails to deserialize also ends as None because Some
        /// turns null into None.
        /// </summary>
        public Maybe<T> DeserializeItem(string fullPath)
        {
            // A missing file returns before any serializer is built.
            if (!File.Exists(fullPath))
            {
                return Maybe<T>.None();
            }

            var xmlSerializer = new XmlSerializer(typeof(T));
            T configuration = default(T);

            try
            {
                using (FileStream fs = new FileStream(fullPath, FileMode.Open, FileAccess.Read))
                using (XmlReader reader = XmlReader.Create(fs))
                {
                    // The "as" cast gives null if the root is not a T, and any exception is caught
                    // below, leaving the default null.
                    configuration = xmlSerializer.Deserialize(reader) as T;
                }
            }
            catch
            {
            }

            return Maybe<T>.Some(configuration);
        }

        public void SerializeItem(T item, string fullPath)
        {
            var xmlSerializer = new XmlSerializer(typeof(T));

            // Nothing here is caught, so directory or write failures reach the caller;
            // FileMode.Create truncates an existing file first, so a failed write can leave it
            // partial.
            CreateDirectoryIfNotExist(fullPath);

            using (FileStream fs = new FileStream(fullPath, FileMode.Create))
            {
                xmlSerializer.Serialize(fs, item);
            }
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
