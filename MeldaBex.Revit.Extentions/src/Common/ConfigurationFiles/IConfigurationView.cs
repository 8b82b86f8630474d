using System;
using System.Collections.Generic;

namespace MeldaBex.Revit.Extentions.Common.ConfigurationFiles
{
    /// <summary>
    /// A view that lists configurations, shows the selected one and asks for changes to them.
    /// </summary>
    public interface IConfigurationView<T>
    {
        event EventHandler ConfigurationChanged;
        event EventHandler NewConfiguration;
        event EventHandler SaveConfiguration;
        event EventHandler DeleteConfiguration;
        event EventHandler RenameConfiguration;
        event EventHandler SetDefaultConfiguration;

        /// <summary>Called with a parameter name when the configurations are to be listed for it.</summary>
        Action<string> ReloadConfigurations { get; set; }

        T SelectedConfiguration { get; set; }

        void LoadConfigurations(IEnumerable<T> configurations);
        void LoadConfiguration(T configuration);
        void SetConfiguration(T configuration);
    }
}
