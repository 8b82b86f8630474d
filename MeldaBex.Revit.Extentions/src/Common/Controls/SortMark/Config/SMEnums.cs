using System.Collections.Generic;
using System.Linq;

namespace MeldaBex.Revit.Extentions.Common.Controls.SortMark.Config
{
    /// <summary>
    /// The mark tables of the configurable parameters, each found by the parameter's ID().
    /// </summary>
    public class SMEnums : List<SMEnum>
    {
        /// <summary>Throws KeyNotFoundException when the parameter has no table.</summary>
        public SMEnum this[string parameterId]
        {
            get { return this.FirstOrDefault(x => x.ParameterId == parameterId) ?? throw new KeyNotFoundException(parameterId); }
        }

        public bool Contains(string parameterId)
        {
            return this.Any(x => x.ParameterId == parameterId);
        }
    }

    /// <summary>The marks of one integer parameter's values.</summary>
    public class SMEnum
    {
        public string ParameterId { get; set; }

        public SMEnumMarks Marks { get; set; } = new SMEnumMarks();
    }

    public class SMEnumMarks
    {
        public List<SMEnumMark> Items { get; set; } = new List<SMEnumMark>();

        /// <summary>The mark of the value; throws KeyNotFoundException when the value has none.</summary>
        public string this[int value]
        {
            get { return Items.FirstOrDefault(x => x.Value == value)?.Mark ?? throw new KeyNotFoundException(value.ToString()); }
        }
    }

    public class SMEnumMark
    {
        public int Value { get; set; }

        public string Mark { get; set; }
    }
}
