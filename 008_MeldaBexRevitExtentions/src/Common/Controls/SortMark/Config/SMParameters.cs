using System.Collections.Generic;

namespace MeldaBex.Revit.Extentions.Common.Controls.SortMark.Config
{
    /// <summary>
    /// An ordered list of parameters without repeats.
    /// </summary>
    public class SMParameters : List<SMParameter>
    {
        public void AddIfNotContains(SMParameter parameter)
        {
            if (!Contains(parameter))
                Add(parameter);
        }

        public void AddRangeIfNotContains(SMParameters parameters)
        {
            foreach (SMParameter parameter in parameters)
                AddIfNotContains(parameter);
        }

        public void RemoveNotExisting()
        {
            RemoveAll(x => !x.Exists);
        }
    }
}
