/*
 * Builds a default path configuration whose personal path is the path given at construction, or
 * the application data tool folder when that path is null, empty or whitespace.
 */
using MeldaBex.Repository.Data.Factory.Interfaces;
using MeldaBex.Utilities;
using System;

namespace MeldaBex.CommonControls.UI.RepositoriesUI.RepositoryPath.Model
{
    public class DefaultSettingsFactory : IFactory<ConfigurationPathConfig>
    {
        string _initialPath = "";

        public DefaultSettingsFactory(string initialPath)
        {
			if (String.IsNullOrWhiteSpace(initialPath))
            {
                // The fallback is resolved once here, and every Construct call reuses it.
                _initialPath = Utilities.AppDomainUtils.ApplicationData.GetApplicationDataAndToolFolder();
            }
            else
            {
                _initialPath = initialPath;
            }
        }

        public ConfigurationPathConfig Construct()
        {
            return new ConfigurationPathConfig()
            {
				PersonalPath = _initialPath
			};
        }
    }
}
