using System.Collections.Generic;
using MeldaBex.Revit.Extentions.Common.Controls.SortMark.HellperClasses;

namespace MeldaBex.Revit.Extentions.Common.Controls.SortMark.Config
{
    /// <summary>
    /// An ordered list of parameters without repeats.
    /// </summary>
    public class SMParameters : List<SMParameter>
    {
        public SMParameters()
        {
        }

        /// <summary>The parameters the list-box items stand for, in their order.</summary>
        public SMParameters(MyListBoxItems items)
        {
            foreach (MyListBoxItem item in items)
                Add((SMParameter)item.Tag);
        }

        /// <summary>One list-box item per parameter, showing its display name.</summary>
        public MyListBoxItems ToMyListBoxItems()
        {
            var items = new MyListBoxItems();
            foreach (SMParameter parameter in this)
                items.Add(new MyListBoxItem(parameter.DisplayName ?? parameter.InternalName, parameter));
            return items;
        }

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
