using System.Windows.Forms;
using System.Windows.Input;
using Ac.Mui;
using MeldaBex.CommonControls.UI.RepositoriesUI.RepositoryPath.Model;
using MeldaBex.Repository.Repositories.Interfaces;
using MeldaBex.Revit.WPFStyles.Base;

namespace MeldaBex.CommonControls.UI.RepositoriesUI.RepositoryPath.ModelView
{
    /// <summary>
    /// Edits the personal and the seven shared configuration paths, and which of them is used.
    /// The settings are read when the view is loaded and written by Save.
    /// </summary>
    public class ConfigurePathsViewModel : ViewModelBaseWithUIValidation
    {
        private readonly IRepository<ConfigurationPathConfig> _repository;
        private ConfigurationPathConfig _config;

        /// <summary>
        /// A missing settings file is created with personalPath as the personal path.
        /// </summary>
        public ConfigurePathsViewModel(string configPath, string personalPath)
        {
            _repository = ConfigurationPathConfig.ConstructRepository(configPath, personalPath);
            BrowseCommand = new RelayCommand(p => Browse((string)p));
            SaveCommand = new RelayCommand(p => Save());
        }

        public ConfigurationPathConfig Config
        {
            get
            {
                return _config;
            }
            private set
            {
                SetProperty(ref _config, value);
            }
        }

        /// <summary>
        /// Its parameter is the name of the path property the chosen folder is written to.
        /// </summary>
        public ICommand BrowseCommand { get; private set; }

        public ICommand SaveCommand { get; private set; }

        public void ViewLoaded()
        {
            Config = _repository.Load();
        }

        /// <summary>
        /// Writes the settings and closes the view with true; if they cannot be written the view
        /// stays open.
        /// </summary>
        public bool Save()
        {
            bool saved = _repository.Save(Config);
            if (saved)
            {
                CloseView(true);
            }
            return saved;
        }

        private void Browse(string pathName)
        {
            var property = typeof(ConfigurationPathConfig).GetProperty(pathName);
            using (var dialog = new FolderBrowserDialog())
            {
                dialog.Description = Localization.GetString("globalCaptionSelectWhereToStoreConfigurationFiles", "Select where to store configuration files");
                dialog.SelectedPath = (string)property.GetValue(Config);
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    property.SetValue(Config, dialog.SelectedPath);
                }
            }
        }
    }
}
