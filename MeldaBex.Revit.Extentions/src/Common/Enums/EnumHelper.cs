using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MeldaBex.Revit.Extentions.Common.Enums
{
    public static class EnumHelper
    {
        /// <summary>Lists the enum's values by their localised names; SelectedValue is the enum value.</summary>
        public static void SetDataSourceForCombobox(ComboBox comboBox, Type enumType)
        {
            comboBox.DisplayMember = "Key";
            comboBox.ValueMember = "Value";
            comboBox.DataSource = Enum.GetValues(enumType).Cast<object>()
                .Select(v => new KeyValuePair<string, object>(Ac.Mui.Localization.GetString(enumType.Name + "_" + v, v.ToString()), v)).ToList();
        }
    }
}
