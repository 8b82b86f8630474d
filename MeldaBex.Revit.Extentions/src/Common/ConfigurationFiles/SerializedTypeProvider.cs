using System.Collections.Generic;
using System.IO;
using MeldaBex.Utilities.SerializationUtils;

namespace MeldaBex.Revit.Extentions.Common.ConfigurationFiles
{
    /// <summary>
    /// Reads the objects stored in the *.xml files of one folder.
    /// </summary>
    public class SerializedTypeProvider
    {
        private readonly string _directory;

        public SerializedTypeProvider(string directory)
        {
            _directory = directory;
        }

        /// <summary>
        /// Every file of the folder that holds a T, in file name order; unreadable files are skipped.
        /// With useCanDeserializeToCheck, files whose root is not a T are skipped before reading.
        /// </summary>
        public List<DeserializedObjectFromFile<T>> GetObjectsAndFileInfoFromPath<T>(bool useCanDeserializeToCheck)
        {
            var objects = new List<DeserializedObjectFromFile<T>>();
            if (!Directory.Exists(_directory))
                return objects;
            var files = new List<string>(Directory.GetFiles(_directory, "*.xml"));
            files.Sort();
            foreach (string file in files)
            {
                var item = Read<T>(file, useCanDeserializeToCheck);
                if (item != null)
                    objects.Add(item);
            }
            return objects;
        }

        /// <summary>Null when the file cannot be read as a T.</summary>
        public static DeserializedObjectFromFile<T> GetObjectAndFileInfoFromFullPath<T>(string fullPath)
        {
            return Read<T>(fullPath, true);
        }

        private static DeserializedObjectFromFile<T> Read<T>(string fullPath, bool useCanDeserializeToCheck)
        {
            object item = Serializer.DeserializeXml(typeof(T), fullPath, false, useCanDeserializeToCheck);
            return item is T t ? new DeserializedObjectFromFile<T>(t, fullPath) : null;
        }
    }
}
