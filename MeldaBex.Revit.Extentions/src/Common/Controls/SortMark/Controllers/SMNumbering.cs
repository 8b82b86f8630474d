using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.Revit.DB;
using MeldaBex.Revit.Extentions.Common.Controls.SortMark.Config;

namespace MeldaBex.Revit.Extentions.Common.Controls.SortMark.Controllers
{
    /// <summary>
    /// The numbering run: works out each element's sort mark from the setting and writes it into
    /// the sort-mark parameter, all in one transaction.
    /// </summary>
    public static class SMNumbering
    {
        private class Row
        {
            public Element Element;
            public object[] Group, Sort, Number, SubNumber;
            public string NumberText, SubNumberText;
        }

        /// <summary>
        /// Compact numbering restarts at 1 in every group, sorts the group, gives equal number-by
        /// values one number and sub-numbers within a number. Non-compact numbering keeps the
        /// numbers the elements already have and gives the free ones to the rest. sortedElements
        /// holds the elements in the order they were numbered.
        /// </summary>
        public static void SortMarkElements(List<Element> elements, SMConfig config, out List<Element> sortedElements)
        {
            sortedElements = new List<Element>();
            if (elements.Count == 0)
                return;

            var reader = new SMParameterReader(elements);
            var linkedDocuments = new List<Document>();
            config.SortCurves = null;
            Func<Element, IEnumerable<SMParameter>, object[]> read = (element, parameters) =>
                parameters.Select(p => reader.GetParameterValueAsDBValue(element, p, config, linkedDocuments)).ToArray();

            var rows = elements.Select(e => new Row { Element = e }).ToList();
            List<Row> sorted = config.NonCompactSorting ? NumberNonCompact(rows, config, read) : NumberCompact(rows, config, read);

            using (var transaction = new Transaction(elements[0].Document, "Sort Mark"))
            {
                transaction.Start();
                foreach (Row row in sorted)
                    SMParameterWriter.SetParameterValueFromDBValue(row.Element, config.PredefinedParameters.ParameterSortMark,
                        Compose(config, read(row.Element, MarkParameters(config)), row.NumberText, row.SubNumberText));
                transaction.Commit();
            }
            sortedElements = sorted.Select(x => x.Element).ToList();
        }

        private static List<Row> NumberCompact(List<Row> rows, SMConfig config, Func<Element, IEnumerable<SMParameter>, object[]> read)
        {
            bool subNumbering = config.EnableSubNumbering && config.ParamsSubNumberBy.Count > 0;
            foreach (Row row in rows)
            {
                row.Group = read(row.Element, config.ParamsGroupBy);
                row.Sort = read(row.Element, config.ParamsSortBy);
                row.Number = read(row.Element, config.ParamsNumberBy);
                row.SubNumber = subNumbering ? read(row.Element, config.ParamsSubNumberBy) : new object[0];
            }

            var comparer = new ValuesComparer(config.SortTolerance);
            var result = new List<Row>();
            foreach (var group in rows.GroupBy(x => Key(x.Group)).OrderBy(g => g.First().Group, new ValuesComparer(0)))
            {
                List<Row> groupRows = config.DescendingSort
                    ? group.OrderByDescending(x => x.Sort, comparer).ToList()
                    : group.OrderBy(x => x.Sort, comparer).ToList();

                // Without number-by parameters every element gets its own number.
                var numbers = new Dictionary<string, int>();
                foreach (Row row in groupRows)
                {
                    string key = config.ParamsNumberBy.Count == 0 ? numbers.Count.ToString() : Key(row.Number);
                    if (!numbers.ContainsKey(key))
                        numbers[key] = numbers.Count + 1;
                    row.NumberText = config.DoNotNumberTheOnlyItemInGroup && groupRows.Count == 1 ? null : numbers[key].ToString();
                }

                if (subNumbering)
                {
                    foreach (var sameNumber in groupRows.GroupBy(x => x.NumberText))
                    {
                        var subNumbers = new Dictionary<string, int>();
                        foreach (Row row in sameNumber)
                        {
                            string key = Key(row.SubNumber);
                            if (!subNumbers.ContainsKey(key))
                                subNumbers[key] = subNumbers.Count + 1;
                        }
                        foreach (Row row in sameNumber)
                            row.SubNumberText = config.DoNotSubNumberTheOnlyItemInGroup && subNumbers.Count == 1 ? null : subNumbers[Key(row.SubNumber)].ToString();
                    }
                }
                result.AddRange(groupRows);
            }
            return result;
        }

        /// <summary>
        /// An element whose mark matches the recipe keeps its number unless an earlier element has
        /// it already (a copy); the others get the lowest numbers not in use, in the given order.
        /// </summary>
        private static List<Row> NumberNonCompact(List<Row> rows, SMConfig config, Func<Element, IEnumerable<SMParameter>, object[]> read)
        {
            var used = new HashSet<int>();
            var unnumbered = new List<Row>();
            foreach (Row row in rows)
            {
                object current = read(row.Element, new[] { config.PredefinedParameters.ParameterSortMark })[0];
                string pattern = "^" + Regex.Escape(Compose(config, read(row.Element, MarkParameters(config)), "\u0001", null) as string ?? "")
                    .Replace("\u0001", "([0-9]+)") + "$";
                Match match = Regex.Match(current as string ?? "", pattern);
                if (match.Success && match.Groups.Count > 1 && int.TryParse(match.Groups[1].Value, out int number) && used.Add(number))
                    row.NumberText = number.ToString();
                else
                    unnumbered.Add(row);
            }
            int next = 1;
            foreach (Row row in unnumbered)
            {
                while (used.Contains(next))
                    next++;
                used.Add(next);
                row.NumberText = next.ToString();
            }
            return rows.OrderBy(x => int.Parse(x.NumberText)).ToList();
        }

        private static List<SMParameter> MarkParameters(SMConfig config)
        {
            return config.Mark.Where(x => x.Type == SMMarkPart.PartType.Parameter).Select(x => x.Parameter).ToList();
        }

        /// <summary>The mark from the recipe; an empty mark is DBNull, which clears the parameter.</summary>
        private static object Compose(SMConfig config, object[] markValues, string number, string subNumber)
        {
            string text;
            if (config.Mark.Count == 0)
            {
                text = number ?? "";
                if (subNumber != null)
                    text = text.Length == 0 ? subNumber : text + "." + subNumber;
            }
            else
            {
                text = "";
                int valueIndex = 0;
                foreach (SMMarkPart part in config.Mark)
                {
                    switch (part.Type)
                    {
                        case SMMarkPart.PartType.Text: text += part.Text; break;
                        case SMMarkPart.PartType.Parameter:
                            object partValue = markValues[valueIndex++];
                            text += partValue is DBNull ? "" : Convert.ToString(partValue, CultureInfo.InvariantCulture);
                            break;
                        case SMMarkPart.PartType.Number: text += number; break;
                        case SMMarkPart.PartType.SubNumber: text += subNumber; break;
                    }
                }
            }
            return text.Length == 0 ? (object)DBNull.Value : text;
        }

        private static string Key(object[] values)
        {
            return string.Join("\u001f", values.Select(v => v is DBNull ? "\u0000" : Convert.ToString(v, CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Compares value lists key by key: empty values first, numbers (also numbers written as
        /// text) by value with the tolerance, other text as text.
        /// </summary>
        private class ValuesComparer : IComparer<object[]>
        {
            private readonly double _tolerance;

            public ValuesComparer(double tolerance)
            {
                _tolerance = tolerance;
            }

            public int Compare(object[] x, object[] y)
            {
                for (int i = 0; i < Math.Min(x.Length, y.Length); i++)
                {
                    int result = CompareValue(x[i], y[i]);
                    if (result != 0)
                        return result;
                }
                return x.Length.CompareTo(y.Length);
            }

            private int CompareValue(object a, object b)
            {
                if (a is DBNull || b is DBNull)
                    return (a is DBNull ? 0 : 1) - (b is DBNull ? 0 : 1);
                if (TryNumber(a, out double da) && TryNumber(b, out double db))
                    return Math.Abs(da - db) <= _tolerance ? 0 : da.CompareTo(db);
                return string.Compare(Convert.ToString(a, CultureInfo.InvariantCulture), Convert.ToString(b, CultureInfo.InvariantCulture), StringComparison.CurrentCulture);
            }

            private static bool TryNumber(object value, out double number)
            {
                if (value is string text)
                    return double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out number)
                        || double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
                try
                {
                    number = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    return true;
                }
                catch
                {
                    number = 0;
                    return false;
                }
            }
        }
    }
}
