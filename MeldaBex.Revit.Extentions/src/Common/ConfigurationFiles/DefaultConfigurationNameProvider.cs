using System.IO;
using System.Xml.Serialization;
using MeldaBex.Utilities.SerializationUtils;

namespace MeldaBex.Revit.Extentions.Common.ConfigurationFiles
{
    /// <summary>
    /// The name of the default configuration of a folder, kept in a file in that folder.
    /// </summary>
    public class DefaultConfigurationNameProvider
    {
        public const string FileName = "DefaultConfiguration.xml";

        private string _folder;

        public string ConfigurationName { get; set; }

        /// <summary>The name stored in the folder; none when there is no file.</summary>
        public static DefaultConfigurationNameProvider GetDefaultConfigInfo(string folder)
        {
            var info = Serializer.DeserializeXml(typeof(DefaultConfigurationNameProvider), Path.Combine(folder, FileName), false, true) as DefaultConfigurationNameProvider
                ?? new DefaultConfigurationNameProvider();
            info._folder = folder;
            return info;
        }

        public void Persist()
        {
            Serializer.SerializeXml(this, Path.Combine(_folder, FileName));
        }
    }
}
