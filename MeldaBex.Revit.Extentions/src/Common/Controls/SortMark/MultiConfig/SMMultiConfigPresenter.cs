/*
 * Links a configuration view to a configuration repository. The view's events drive create, save,
 * delete, rename, default selection and reload, and the presenter loads the list and selects the
 * default when it is built. It casts the repository to SMConfigRepository to change ParameterName,
 * and the view to FormSortMark to read the current element filter. These casts assume those
 * concrete types.
 */
using Ac.Mui;
using MeldaBex.Repository;
using Autodesk.Revit.DB;
using MeldaBex.Revit.Extentions.Common.ConfigurationFiles;
using MeldaBex.Revit.Extentions.Common.Controls.SortMark.Config;
using MeldaBex.Revit.Extentions.Utilities;
using MeldaBex.Utilities;
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace MeldaBex.Revit.Extentions.Common.Controls.SortMark.MultiConfig
{
    public class SMMultiConfigPresenter
    {
        private readonly IConfigurationView<DeserializedObjectFromFile<SMConfig>> _view;
        private readonly IConfigurationFilesRepository<SMConfig> _repository;

        public SMMultiConfigPresenter(IConfigurationView<DeserializedObjectFromFile<SMConfig>> view,
                                                   IConfigurationFilesRepository<SMConfig> repository)
        {
            _view = view;
            _repository = repository;

            view.ConfigurationChanged += ConfigurationChanged;
            view.ReloadConfigurations += ReloadConfigurations;
            view.NewConfiguration += NewConfiguration;
            view.SaveConfiguration += SaveConfiguration;
            view.DeleteConfiguration += DeleteConfiguration;
            view.RenameConfiguration += RenameConfiguration;
            view.SetDefaultConfiguration += SetDefaultConfiguration;
            LoadConfigurations();
        }
        /// <summary>
        /// Reloads from disk, replaces the view's list and selects the repository's default. Used
        /// after every change that alters files.
        /// </summary>
        public void LoadConfigurations()
        {
            _repository.ReLoad();
            _view.LoadConfigurations(_repository.Configurations);
            _view.SetConfiguration(_repository.GetDefaultConfig());
        }
        /// <summary>
        /// Selects the first entry, which is the placeholder when ReLoad inserted one, not the
        /// stored default. The cast needs an SMConfigRepository, since any other repository would
        /// make the property set throw.
        /// </summary>
        public void ReloadConfigurations(string parameterName)
        {
            (_repository as SMConfigRepository).ParameterName = parameterName;
            _repository.ReLoad();
            _view.LoadConfigurations(_repository.Configurations);
            _view.SetConfiguration(_repository.Configurations.FirstOrDefault());
        }

        private void ConfigurationChanged(object sender, EventArgs e)
        {
            _view.LoadConfiguration(_view.SelectedConfiguration);
        }

        /// <summary>
        /// A name is asked for, starting from the selected configuration's name, or a generic new
        /// name if the placeholder is selected. Names that fail file-name validation or equal the
        /// placeholder caption bring up a warning instead.
        /// </summary>
        private void NewConfiguration(object sender, EventArgs e)
        {
            if (_view.SelectedConfiguration != null)
            {
                string itemName = _view.SelectedConfiguration.Item.ConfigurationName;
                if (itemName == Localization.GetString("globalCaptionPleaseSelectConfiguration"))
                {
                    itemName = Localization.GetString("globalCaptionNewName");
                }

                string name = GetName(itemName, Localization.GetString("globalCaptionSaveConfiguration"));
                if (!String.IsNullOrWhiteSpace(name))
                {
                    if (InputOutputUtilities.ValidateFileName(name) 
                        && name!= Localization.GetString("globalCaptionPleaseSelectConfiguration"))
                    {
                        DeserializedObjectFromFile<SMConfig> item =
                        _repository.New(_view.SelectedConfiguration, name);

                        // When the view is not a FormSortMark, the filter is set to null.
                        item.Item.ElementsFilter = (_view as Forms.FormSortMark)?.GetCurrentFilterConfigFromUI();

                        _repository.Save(item);

                        (_repository as SMConfigRepository).ParameterName =
                             _view.SelectedConfiguration.Item.ConfigurationParameter.InternalName;

                        // ParameterName is set before this reload, so the list is filtered to the
                        // selected configuration's parameter and the new file appears in it.
                        LoadConfigurations();
                        if (item != null)
                        {
                            _repository.SetDefaultConfig(item);
                            _view.SetConfiguration(item);
                            _repository.SetDefaultConfig(item);
                        }
                    }
                    else {
                        MessageBoxUtilities.ShowMessage(Localization.GetString("messageNameContainsInvalidCharacters"), 
                            MessageBoxIcon.Warning, true, false);

                    }
                }
            }
        }

        /// <summary>
        /// The current UI filter is copied into the selected configuration before writing, so the
        /// saved file matches the screen.
        /// </summary>
        private void SaveConfiguration(object sender, EventArgs e)
        {
            if (_view.SelectedConfiguration != null)
            {
                _view.SelectedConfiguration.Item
                     .ElementsFilter = (_view as Forms.FormSortMark)?.GetCurrentFilterConfigFromUI();

                _repository.Save(_view.SelectedConfiguration);
            }
        }

        

        /// <summary>
        /// After the file is deleted, the reload selects the stored default, or the first real
        /// entry if the default was the deleted one.
        /// </summary>
        private void DeleteConfiguration(object sender, EventArgs e)
        {
            if (_view.SelectedConfiguration != null)
            {
                _repository.Delete(_view.SelectedConfiguration);
                LoadConfigurations();
            }
        }

        /// <summary>
        /// Returns an empty string when the dialog is cancelled, which callers treat as nothing to
        /// do.
        /// </summary>
        private string GetName(string defaultName, string formCaption)
        {
            using (FormGetValue form = new FormGetValue(formCaption, typeof(string), Localization.GetString("messageEnterConfigurationName")))
            {
                form.Width *= 2;
                form.SetDefaultValueString(defaultName);
                if (form.ShowDialog() == DialogResult.OK)
                {
                    return form.ReturnValue;
                }
            }
            return "";
        }
        /// <summary>
        /// The UI filter is stored before renaming so that Rename's save writes it under the new
        /// file name.
        /// </summary>
        private void RenameConfiguration(object sender, EventArgs e)
        {
            if (_view.SelectedConfiguration != null)
            {
                string itemName = _view.SelectedConfiguration.Item.ConfigurationName;
                if (itemName == Localization.GetString("globalCaptionPleaseSelectConfiguration"))
                {
                    itemName = Localization.GetString("globalCaptionNewName");
                }

                string name = GetName(itemName,
                    Localization.GetString("globalCaptionRename"));
                if (!String.IsNullOrWhiteSpace(name))
                {
                    if (InputOutputUtilities.ValidateFileName(name)
                        && name != Localization.GetString("globalCaptionPleaseSelectConfiguration"))
                    {
                        _view.SelectedConfiguration.Item.ElementsFilter = (_view as Forms.FormSortMark)?.GetCurrentFilterConfigFromUI();

                        _repository.Rename(_view.SelectedConfiguration, name);

                        // Rename already changed the configuration name, so the default now points
                        // to the new name and the following reload selects it.
                        _repository.SetDefaultConfig(_view.SelectedConfiguration);

                        LoadConfigurations();
                    }
                    else
                    {
                        MessageBoxUtilities.ShowMessage(Localization.GetString("messageNameContainsInvalidCharacters"), 
                            MessageBoxIcon.Warning, true, false);

                    }
                }
            }
        }
        /// <summary>
        /// Any error while storing the default is ignored and the selection is left as it is.
        /// </summary>
        private void SetDefaultConfiguration(object sender, EventArgs e)
        {
            try
            {
                _repository.SetDefaultConfig(_view.SelectedConfiguration);
            }
            catch
            {
            }
        }
    }
}
