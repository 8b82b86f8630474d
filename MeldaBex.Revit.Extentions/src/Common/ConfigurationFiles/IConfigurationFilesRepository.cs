using System.Collections.Generic;

namespace MeldaBex.Revit.Extentions.Common.ConfigurationFiles
{
    /// <summary>
    /// Configurations stored one per file, with a default among them.
    /// </summary>
    public interface IConfigurationFilesRepository<T>
    {
        IEnumerable<DeserializedObjectFromFile<T>> Configurations { get; }

        void ReLoad();
        DeserializedObjectFromFile<T> GetDefaultConfig();
        void SetDefaultConfig(DeserializedObjectFromFile<T> item);
        DeserializedObjectFromFile<T> New(DeserializedObjectFromFile<T> itemFrom, string configurationName);
        void Save(DeserializedObjectFromFile<T> item);
        void Delete(DeserializedObjectFromFile<T> item);
        void Rename(DeserializedObjectFromFile<T> itemFrom, string newName);
    }
}
