using System.Collections.Generic;

namespace MeldaBex.Revit.Extentions.Common.Controls.SortMark.Config
{
    /// <summary>
    /// The recipe of the sort mark: its parts in order. An empty recipe gives the number, and
    /// ".sub-number" when there is one.
    /// </summary>
    public class SMMark : List<SMMarkPart>
    {
    }

    public class SMMarkPart
    {
        public enum PartType { Text, Parameter, Number, SubNumber }

        public PartType Type { get; set; }

        /// <summary>The text of a Text part.</summary>
        public string Text { get; set; }

        /// <summary>The parameter whose value a Parameter part shows.</summary>
        public SMParameter Parameter { get; set; }
    }
}
