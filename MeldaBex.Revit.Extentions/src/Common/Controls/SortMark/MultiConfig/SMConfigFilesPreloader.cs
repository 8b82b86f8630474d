/*
 * Copies sort-mark configuration files for one built-in category from a source configuration tree
 * into a destination tree. The constructor picks a subfolder under "Configurations" on both sides:
 * the region folder if the source has it, otherwise "Common". LoadNeededFilesToDestination then
 * either just creates the category folder or copies only configurations whose GUID the destination
 * has not recorded yet. It then saves the updated GUID record. Every failure is swallowed, so
 * callers never see an exception from this class.
 */
using MeldaBex.Revit.Extentions.Common.ConfigurationFiles;
using MeldaBex.Revit.Extentions.Common.Controls.SortMark.Config;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using MeldaBex.Utilities;
using System.IO;
namespace MeldaBex.Revit.Extentions.Common.Controls.SortMark.MultiConfig
{
    public class SMConfigFilesPreloader
    {
        string _sourceDirectory;
        public string SourceDirectory
        {
            get
            {
                return _sourceDirectory;
            }
            set
            {
                _sourceDirectory = value;
            }
        }
        string _destinationDirectory;
        public string DestinationDirectory
        {
            get
            {
                return _destinationDirectory;
            }
            set
            {
                _destinationDirectory = value;
            }
        }
        /// <summary>
        /// The region folder is checked only on the source side, and the result drives both paths.
        /// If source/Configurations/&lt;region&gt; exists, both paths end in &lt;region&gt;.
        /// Otherwise both end in "Common", even when the destination already has a region folder.
        /// </summary>
        public SMConfigFilesPreloader(string sourceDirectory, string destinationDirectory)
        {
            string sourceConfigurationsDirectory = Path.Combine(sourceDirectory, "Configurations");
            string destinationConfigurationsDirectory = Path.Combine(destinationDirectory, "Configurations");
            string regionName = RegionUtils.GetRegionName("Common");
            string sourceRegionDirectory = Path.Combine(sourceConfigurationsDirectory,regionName);
            if (Directory.Exists(sourceRegionDirectory))
            {
                _sourceDirectory = sourceRegionDirectory;
                _destinationDirectory = Path.Combine(destinationConfigurationsDirectory, regionName);
            }
            else
            {
                _sourceDirectory = Path.Combine(sourceConfigurationsDirectory, "Common");
                _destinationDirectory = Path.Combine(destinationConfigurationsDirectory, "Common");
            }
        }
        /// <summary>
        /// With copyFiles false, only the destination category folder is ensured and nothing is
        /// read from the source. Any exception outside the per-file loop ends the method silently.
        /// </summary>
        public void LoadNeededFilesToDestination(BuiltInCategory bic, bool copyFiles)
        {
            try
            {
                // The folder name is the enum member's name, so BuiltInCategory.OST_Walls maps to
                // a folder named "OST_Walls".
                string destinationDirectoryPath = Path.Combine(_destinationDirectory, bic.ToString());
                if (!copyFiles)
                {
                    InputOutputUtilities.CreateDirectory(destinationDirectoryPath);
                }
                else
                {
                    string sourceDirectoryPath = Path.Combine(_sourceDirectory, bic.ToString());
                    // When copying and the source category folder is missing, the destination
                    // folder is not created either.
                    if (Directory.Exists(sourceDirectoryPath))
                    {
                        InputOutputUtilities.CreateDirectory(destinationDirectoryPath);
                        //Copy only configurations not yet present in the destination directory.
                        ExistingConfigurationsInDir existingConfigurations = ExistingConfigurationsInDir.GetFromDirectory(destinationDirectoryPath);

                        SerializedTypeProvider typeProvider = new SerializedTypeProvider(sourceDirectoryPath);
                        List<DeserializedObjectFromFile<SMConfig>> files =
                            typeProvider.GetObjectsAndFileInfoFromPath<SMConfig>(false);

                        // The GUID record is saved only when the source listing returned a list,
                        // including an empty one.
                        if (files != null)
                        {
                            foreach (DeserializedObjectFromFile<SMConfig> configuration in files)
                            {
                                // Each file has its own try, so one unreadable or uncopyable file
                                // does not stop the rest.
                                try
                                {
                                    // A GUID already in the record is skipped even if its file was
                                    // later removed from the destination, so deleted
                                    // configurations are not restored.
                                    if (!existingConfigurations.ConfigurationsGUIDS.Any(x => x == configuration.Item.ConfigurationGUID))
                                    {
                                        string newPath = Path.Combine(
                                            destinationDirectoryPath,
                                            configuration.FileInformation.Name);

                                        // CopyTo with overwrite false never replaces a same-named
                                        // file. Such a file is skipped and its GUID is not
                                        // recorded.
                                        if (!File.Exists(newPath))
                                        {
                                            FileInfo copiedFile = configuration.FileInformation.CopyTo(newPath, false);
                                            if (copiedFile != null) {

                                                // The GUID is recorded at once, so a later source
                                                // file with the same GUID in this batch is also
                                                // skipped.
                                                existingConfigurations.ConfigurationsGUIDS.Add(configuration.Item.ConfigurationGUID);
                                            };
                                        }

                                    }
                                }
                                catch
                                {
                                }
                            }

                            //save existingConfigurations
                            existingConfigurations.Pesist(destinationDirectoryPath);
                        }
                    }
                }
            }
            catch 
            {
            }
        }
    }
}
