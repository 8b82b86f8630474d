using System.Collections.Generic;
using System.IO;
using MeldaBex.Utilities.SerializationUtils;

namespace MeldaBex.Revit.Extentions.Common.ConfigurationFiles
{
    /// <summary>
    /// The GUIDs of the configurations once copied into a folder, kept in a file in that folder.
    /// </summary>
    public class ExistingConfigurationsInDir
    {
        public const string FileName = "ExistingConfigurations.xml";

        public List<string> ConfigurationsGUIDS { get; set; } = new List<string>();

        /// <summary>The list stored in the folder, or an empty one.</summary>
        public static ExistingConfigurationsInDir GetFromDirectory(string directory)
        {
            return Serializer.DeserializeXml(typeof(ExistingConfigurationsInDir), Path.Combine(directory, FileName), false, true) as ExistingConfigurationsInDir
                ?? new ExistingConfigurationsInDir();
        }

        public void Pesist(string directory)
        {
            Serializer.SerializeXml(this, Path.Combine(directory, FileName));
        }
    }
}
