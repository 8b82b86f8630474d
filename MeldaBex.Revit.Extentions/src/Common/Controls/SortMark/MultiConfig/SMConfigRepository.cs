/*
 * Keeps SMConfig configurations stored as files in one folder per built-in category, and offers
 * load, save, create, rename, delete and default selection for them. ReLoad reads the folder,
 * fills missing GUIDs, filters by category and sort-mark parameter, and sorts by name. It may also
 * put a placeholder entry with GUID "-1" first. GetDefaultConfig searches that loaded list, so
 * ReLoad must run before it. The constructor calls ReLoad, and the write operations do not refresh
 * the list themselves.
 */
using Autodesk.Revit.DB;
using MeldaBex.ElementUtils;
using MeldaBex.Revit.Extentions.Common.Controls.SortMark.Config;
using MeldaBex.Revit.Extentions.Common.ConfigurationFiles;
using MeldaBex.Revit.Extentions.Utilities;
using MeldaBex.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Autodesk.Revit.UI;
using Ac.Mui;

namespace MeldaBex.Revit.Extentions.Common.Controls.SortMark.MultiConfig
{
    public class SMConfigRepository : IConfigurationFilesRepository<SMConfig>
    {
        string _path;
        string _parameterName;
        public string ParameterName
        {
            get { return _parameterName; }
            set { _parameterName = value; }
        }

        /// <summary>
        /// Together with LoadAllOnlyByCategory and ParameterName, this chooses which filter ReLoad
        /// applies.
        /// </summary>
        public bool WorkWithConfigsWithConfigurationParameterSaved { get; set; }

        public bool LoadAllOnlyByCategory { get; set; }

        Category _category;

        /// <summary>
        /// Handed to every configuration's SetData during ReLoad.
        /// </summary>
        public UIApplication _uiApp;

        List<DeserializedObjectFromFile<SMConfig>> _configurations = new List<DeserializedObjectFromFile<SMConfig>>();
        public IEnumerable<DeserializedObjectFromFile<SMConfig>> Configurations
        {
            get
            {
                return _configurations;
            }
        }

        /// <summary>
        /// Stores the default configuration's name for this category folder. GetDefaultConfig reads
        /// it and SetDefaultConfig persists it.
        /// </summary>
        DefaultConfigurationNameProvider _defaultConfigInfo;

        /// <summary>
        /// Any failure here is swallowed, which can leave the configuration list empty.
        /// </summary>
        public SMConfigRepository(string path, Category category, string parameterName, bool fromConfigParam, bool loadAllOnlyByCategory = false)
        {
            try
            {
                LoadAllOnlyByCategory = loadAllOnlyByCategory;

                _parameterName = parameterName;

                WorkWithConfigsWithConfigurationParameterSaved = fromConfigParam;

                _category = category;
                // The base path is extended with the category's enum name. The folder is created
                // before the default info and files are read, so a new category starts out empty.
                _path = System.IO.Path.Combine(path, CategoryUtils.GetBuiltInCategory(category).ToString());
                System.IO.Directory.CreateDirectory(_path);
                _defaultConfigInfo = DefaultConfigurationNameProvider.GetDefaultConfigInfo(_path);

                ReLoad();
            }
            catch
            {
            }
            
        }
        /// <summary>
        /// Rebuilds the list from disk each time, dropping in-memory changes not yet saved.
        /// </summary>
        public void ReLoad()
        {
            SerializedTypeProvider typeProvider = new SerializedTypeProvider(_path);
            _configurations = typeProvider.GetObjectsAndFileInfoFromPath<SMConfig>(true);
            

            //Assign a GUID to each configuration that lacks one.
            foreach (var item in _configurations)
            {
                  // Missing GUIDs are assigned only in memory and are not written here. An unsaved
                  // file therefore gets a new GUID on every reload.
                  if ( string.IsNullOrWhiteSpace(item?.Item.ConfigurationGUID) )
                  {
                    item.Item.ConfigurationGUID = Guid.NewGuid().ToString();
                  }
            }

            // The filters are checked in order. LoadAllOnlyByCategory keeps every configuration of
            // the category. The config-parameter flag with no parameter name keeps only
            // configurations that have a saved parameter name. A parameter name keeps
            // configurations with no parameter or exactly that name. With none of these, no
            // category filter is applied.
            if (LoadAllOnlyByCategory)
            {
                _configurations = _configurations.FindAll(x => x.Item.CategoryId == _category.Id.IntegerValue);
            }
            else if (WorkWithConfigsWithConfigurationParameterSaved && string.IsNullOrWhiteSpace(_parameterName))
            {
                _configurations = _configurations.FindAll(x => x.Item.CategoryId == _category.Id.IntegerValue
                    && x.Item.ConfigurationParameter != null
                    && !string.IsNullOrWhiteSpace(x.Item.ConfigurationParameter.InternalName));
            }
            else if (!string.IsNullOrWhiteSpace(_parameterName))
            {
                _configurations = _configurations.FindAll(x => x.Item.CategoryId == _category.Id.IntegerValue
                    && (x.Item.ConfigurationParameter == null || x.Item.ConfigurationParameter.InternalName == _parameterName));
            }

            // Sorting happens before the placeholder is inserted, so the placeholder stays first.
            _configurations = _configurations?.OrderBy(x => x.Item.ConfigurationName).ToList();

            // The active parameter is the explicit name if given, otherwise the default
            // configuration's parameter name, otherwise empty. GetDefaultConfig sees the list
            // without the placeholder at this point.
            string activeParameterName = !string.IsNullOrWhiteSpace(_parameterName) ? _parameterName : GetDefaultConfig()?.Item.ConfigurationParameter?.InternalName ?? "";

            //Add the placeholder item at the top of the list
            if (!string.IsNullOrWhiteSpace(activeParameterName))
            {
                // The placeholder uses GUID "-1" and an empty file path, and GetDefaultConfig
                // skips it. It is added only when an active parameter exists.
                SMConfig config = new SMConfig(_category, activeParameterName);
                config.ConfigurationName = Localization.GetString("globalCaptionPleaseSelectConfiguration");
                config.ConfigurationGUID = "-1";
                _configurations.Insert(0, new DeserializedObjectFromFile<SMConfig>(config, ""));
            }

            foreach (var item in _configurations)
            {
                
                // Configurations without a parameter, and the placeholder, get the predefined
                // sort-mark parameter renamed to the active parameter. Configurations that have a
                // named parameter instead copy that name into the predefined one.
                if ((item.Item.ConfigurationParameter == null && !string.IsNullOrWhiteSpace(activeParameterName)) || item.Item.ConfigurationGUID == "-1")
                {
                    item.Item.ConfigurationParameter = item.Item.PredefinedParameters.ParameterSortMark;
                    item.Item.PredefinedParameters.ParameterSortMark.InternalName = activeParameterName;
                }
                else if(item.Item.ConfigurationParameter != null && !string.IsNullOrWhiteSpace(item.Item.ConfigurationParameter.InternalName))
                {
                    item.Item.PredefinedParameters.ParameterSortMark.InternalName = item.Item.ConfigurationParameter.InternalName;
                }

                // A configuration whose SetData fails stays in the list with whatever data it had.
                try
                {
                    item.Item.SetData(_uiApp);
                }
                catch
                {
                }
            }

        }
        /// <summary>
        /// An existing file is overwritten in place. A new item is written under a file name built
        /// from its configuration name, fixed first if invalid. On any exception it retries with
        /// the unfixed name, and a failed retry is ignored.
        /// </summary>
        public void Save(DeserializedObjectFromFile<SMConfig> item)
        {
            try
            {
                if (item != null && item.FileInformation != null)
                {
                    if (item.FileInformation.Exists)
                    {
                        item.Item.Save(item.FileInformation.FullName);
                    }
                    else
                    {
                        if (!FileNameUtils.IsFileNameValid(item.Item.ConfigurationName, false))
                        {
                            var fixedConfigName = FileNameUtils.FixFileNameValid(item.Item.ConfigurationName);
                            item.Item.Save(GetFullPath(item.Item.GetConfigurationFileName(fixedConfigName)));
                        }
                        else {
                            item.Item.Save(GetFullPath(item.Item.GetConfigurationFileName()));
                        }
                        
                    }
                }
            }
            catch (Exception e)
            {

                try
                {
                    item.Item.Save(GetFullPath(item.Item.GetConfigurationFileName()));

                }
                catch 
                {
                }
            }
        }
        /// <summary>
        /// Only the file is removed. The entry stays in Configurations until the next ReLoad.
        /// </summary>
        public void Delete(DeserializedObjectFromFile<SMConfig> item)
        {

            try
            {
                if (item != null && item.FileInformation != null)
                {
                    item.FileInformation.Delete();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Writes the source configuration under the new name, loads that file back, then sets the
        /// name, copies the sort-mark parameter name, gives a fresh GUID and saves again. If
        /// anything fails, itemFrom itself is returned.
        /// </summary>
        public DeserializedObjectFromFile<SMConfig> New(DeserializedObjectFromFile<SMConfig> itemFrom, string configurationName)
        {
            try
            {
                if (itemFrom != null)
                {
                    string newFileName = GetFullPath(itemFrom.Item.GetConfigurationFileName(FileNameUtils.FixFileNameValid(configurationName)));
                    itemFrom.Item.Save(newFileName);

                    // The changes below are made to the item loaded from the new file and saved
                    // over that same file.
                    DeserializedObjectFromFile<SMConfig> newItem = SerializedTypeProvider.GetObjectAndFileInfoFromFullPath<SMConfig>(newFileName);
                    if (newItem != null)
                    {
                        newItem.Item.ConfigurationName = configurationName;

                        newItem.Item.PredefinedParameters.ParameterSortMark.InternalName = itemFrom.Item.PredefinedParameters.ParameterSortMark.InternalName;

                        newItem.Item.ConfigurationGUID = System.Guid.NewGuid().ToString();

                        newItem.Item.Save(newFileName);
                        return newItem;
                    }
                }
            }
            catch
            {
            }

            return itemFrom;
        }
        public string GetFullPath(string fileName)
        {
            return System.IO.Path.Combine(_path, fileName);
        }

        /// <summary>
        /// Returns the configuration whose name matches the stored default name. If none matches,
        /// or the lookup throws, it returns the first entry that is not the placeholder. It returns
        /// null when the list is empty or holds only the placeholder.
        /// </summary>
        public DeserializedObjectFromFile<SMConfig> GetDefaultConfig()
        {
            try
            {
                var defaultConfig = Configurations.FirstOrDefault(x => x.Item.ConfigurationName == _defaultConfigInfo.ConfigurationName);

                if (defaultConfig != null)
                {
                    return defaultConfig;
                }
            }
            catch
            {
            }

            return Configurations.FirstOrDefault(x => x.Item.ConfigurationGUID != "-1");

        }
        /// <summary>
        /// Only the name is stored. If several configurations share it, GetDefaultConfig returns
        /// the first one in the sorted list.
        /// </summary>
        public void SetDefaultConfig(DeserializedObjectFromFile<SMConfig> item)
        {
            try
            {
                 _defaultConfigInfo.ConfigurationName = item.Item.ConfigurationName;
                 _defaultConfigInfo.Persist();

            }
            catch
            {
            }
        }
        /// <summary>
        /// The old file is deleted before the new one is written, its name fixed as Save fixes new
        /// ones; if the save fails, the configuration exists only in memory.
        /// </summary>
        public void Rename(DeserializedObjectFromFile<SMConfig> itemFrom, string newName)
        {
            try
            {
                if (itemFrom != null)
                {
                    itemFrom.Item.ConfigurationName = newName;

                    try
                    {
                        itemFrom.FileInformation.Delete();
                    }
                    catch
                    {
                    }

                    var newPath = GetFullPath(itemFrom.Item.GetConfigurationFileName(FileNameUtils.FixFileNameValid(newName)));
                   
                    itemFrom.Item.Save(newPath);
                    // The file info is pointed at the new path so later Save calls overwrite the
                    // renamed file rather than create another.
                    itemFrom.FileInformation = new System.IO.FileInfo(newPath);
                }

            }
            catch
            {
            }
        }
    }
}
