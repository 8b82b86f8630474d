using System.IO;

namespace MeldaBex.Revit.Extentions.Common.ConfigurationFiles
{
    /// <summary>
    /// An object read from a file, together with that file; an empty path leaves FileInformation null.
    /// </summary>
    public class DeserializedObjectFromFile<T>
    {
        public DeserializedObjectFromFile(T item, string fullPath)
        {
            Item = item;
            if (!string.IsNullOrEmpty(fullPath))
                FileInformation = new FileInfo(fullPath);
        }

        public T Item { get; set; }

        public FileInfo FileInformation { get; set; }
    }
}
