/*
 * Holds folder-path settings for data binding: one personal path, seven shared paths and a bool
 * flag for each. Every property reads its backing field and writes through SetProperty, so bound
 * views learn of changes. ConstructRepository links the class to an XML file. A reader and a
 * repository share one file path, and a DefaultSettingsFactory supplies a config with only
 * PersonalPath filled in when a default is needed.
 */
using System.Xml.Serialization;
using MeldaBex.Repository.Data.Factory.Interfaces;
using MeldaBex.Repository.Data.Xml.Implemantations;
using MeldaBex.Repository.Data.Xml.Interfaces;
using MeldaBex.Repository.Repositories.Implementations;
using MeldaBex.Repository.Repositories.Interfaces;

namespace MeldaBex.CommonControls.UI.RepositoriesUI.RepositoryPath.Model
{
    using Revit.WPFStyles.Base;
	/// <summary>
	/// Stores one personal and six shared folder paths. Each path has a flag that appears to mark
	/// which one is selected.
	/// </summary>
	public class ConfigurationPathConfig : BindableBase
	{
        /// <summary>
        /// Path fields start as empty strings, not null, so a config made by the default
        /// constructor has no null paths.
        /// </summary>
        private string _personalPath = "";

        private string _sharedPath = "";

        /// <summary>
        /// SharedPath1 to SharedPath6 sit beside SharedPath, so there are seven shared slots in
        /// all, each paired with the flag of the same name.
        /// </summary>
        private string _sharedPath1 = "";

        private string _sharedPath2 = "";

        private string _sharedPath3 = "";

        private string _sharedPath4 = "";

        private string _sharedPath5 = "";

        private string _sharedPath6 = "";

        /// <summary>
        /// The personal folder is the default choice; the six shared flags start as false.
        /// </summary>
        private bool _personal = true;

        /// <summary>
        /// Each flag is its own field, and no setter here clears the others when one is set to
        /// true, so several flags can be true at once.
        /// </summary>
        private bool _shared = false;

        private bool _shared1 = false;

        private bool _shared2 = false;

        private bool _shared3 = false;

        private bool _shared4 = false;

        private bool _shared5 = false;

        private bool _shared6 = false;

        /// <summary>
        /// DefaultSettingsFactory fills this in, and a blank value given to that factory becomes
        /// the application data tool folder first.
        /// </summary>
        public string PersonalPath
        {
            get
            {
                return _personalPath;
            }
            set
            {
                // SetProperty raises change notification, so the dialog's bindings update.
                SetProperty(ref _personalPath, value);
            }
        }

        /// <summary>
        /// The unnumbered shared slot, kept apart from SharedPath1 through SharedPath6.
        /// </summary>
        public string SharedPath
        {
            get
            {
                return _sharedPath;
            }
            set
            {
                SetProperty(ref _sharedPath, value);
            }
        }

        public string SharedPath1
        {
            get
            {
                return _sharedPath1;
            }
            set
            {
                SetProperty(ref _sharedPath1, value);
            }
        }

        public string SharedPath2
        {
            get
            {
                return _sharedPath2;
            }
            set
            {
                SetProperty(ref _sharedPath2, value);
            }
        }

        public string SharedPath3
        {
            get
            {
                return _sharedPath3;
            }
            set
            {
                SetProperty(ref _sharedPath3, value);
            }
        }

        public string SharedPath4
        {
            get
            {
                return _sharedPath4;
            }
            set
            {
                SetProperty(ref _sharedPath4, value);
            }
        }

        public string SharedPath5
        {
            get
            {
                return _sharedPath5;
            }
            set
            {
                SetProperty(ref _sharedPath5, value);
            }
        }

        public string SharedPath6
        {
            get
            {
                return _sharedPath6;
            }
            set
            {
                SetProperty(ref _sharedPath6, value);
            }
        }

        /// <summary>
        /// Pairs with PersonalPath and starts true, so a new config selects the personal folder
        /// until a caller sets it false.
        /// </summary>
        public bool Personal
        {
            get
            {
                return _personal;
            }
            set
            {
                SetProperty(ref _personal, value);
            }
        }

        public bool Shared
        {
            get
            {
                return _shared;
            }
            set
            {
                SetProperty(ref _shared, value);
            }
        }

        public bool Shared1
        {
            get
            {
                return _shared1;
            }
            set
            {
                SetProperty(ref _shared1, value);
            }
        }

        public bool Shared2
        {
            get
            {
                return _shared2;
            }
            set
            {
                SetProperty(ref _shared2, value);
            }
        }

        public bool Shared3
        {
            get
            {
                return _shared3;
            }
            set
            {
                SetProperty(ref _shared3, value);
            }
        }

        public bool Shared4
        {
            get
            {
                return _shared4;
            }
            set
            {
                SetProperty(ref _shared4, value);
            }
        }

        public bool Shared5
        {
            get
            {
                return _shared5;
            }
            set
            {
                SetProperty(ref _shared5, value);
            }
        }

        public bool Shared6
        {
            get
            {
                return _shared6;
            }
            set
            {
                SetProperty(ref _shared6, value);
            }
        }

		/// <summary>
		/// Builds a repository that reads this config from an XML file. When there is no stored
		/// config, the factory is used to create one with the personal path as its starting value.
		/// </summary>
		public static IRepository<ConfigurationPathConfig> ConstructRepository(string configPath, string personalPath)
        {			
            // The reader and the repository get the same configPath, so loading and saving use one
            // file.
            IXmlReader<ConfigurationPathConfig> reader = new XmlFullReader<ConfigurationPathConfig>(configPath);
            // The factory's constructor resolves a blank personalPath to the application data tool
            // folder right here, so the default path is fixed now, not when Construct later builds
            // the config.
            IFactory<ConfigurationPathConfig> factory = new DefaultSettingsFactory(personalPath);
            // The caller receives only the IRepository interface, with the reader and factory
            // already wired in.
            return new XmlFileRepository<ConfigurationPathConfig>(configPath, reader, factory);
        }
    }
}
