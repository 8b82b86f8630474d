/*
 * Holds a list of SMConfig objects deserialized from files, which callers read or replace through
 * the Configs property.
 */
using Ac.Mui;
using MeldaBex.Revit.Extentions.Common.Controls.SortMark.Config;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MeldaBex.Revit.Extentions.Common.Controls.SortMark.Controllers
{
    public class SMConfigsController
    {
        private string _path;
        /// <summary>
        /// Each entry pairs an SMConfig with the file it was read from, via the ConfigurationFiles
        /// wrapper type.
        /// </summary>
        private List<ConfigurationFiles.DeserializedObjectFromFile<SMConfig>> _configs;

        public List<ConfigurationFiles.DeserializedObjectFromFile<SMConfig>> Configs
        {
            get { return _configs; }
            set { _configs = value; }
        }

        /// <summary>
        /// The constructor assigns nothing, so _path and _configs stay null until Configs is set.
        /// </summary>
        public SMConfigsController(string path)
        {
        }
    }
}
