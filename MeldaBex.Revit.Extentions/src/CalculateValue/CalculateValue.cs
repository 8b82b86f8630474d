using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace MeldaBex.Revit.Extentions.CalculateValue
{
    /// <summary>
    /// Evaluates the formula in TextBoxParametersCalculateFormula (numbers, the variable names,
    /// + - * / ^, signs and parentheses) once for every combination of the variables' values.
    /// A combination with a missing value, or a formula that cannot be evaluated, gives no value.
    /// </summary>
    public class CalculateValue
    {
        public TextBox TextBoxParametersCalculateFormula = new TextBox();
        public List<object> SelectedCalculatedValues = new List<object>();

        private readonly List<string> _names;
        private readonly List<List<object>> _valuesPerVariable;
        private readonly StorageType _storageType;

        /// <param name="variables">variable names; the values are in valuesPerVariable, in the same order</param>
        public CalculateValue(Dictionary<string, object> variables, List<List<object>> valuesPerVariable, StorageType storageType)
        {
            _names = variables.Keys.ToList();
            _valuesPerVariable = valuesPerVariable;
            _storageType = storageType;
        }

        public void Calculate()
        {
            SelectedCalculatedValues = new List<object>();
            if (_valuesPerVariable.Any(list => list.Count == 0))
            {
                return;
            }
            int[] index = new int[_names.Count];
            while (true)
            {
                Dictionary<string, object> values = new Dictionary<string, object>();
                for (int i = 0; i < _names.Count; i++)
                {
                    values[_names[i]] = _valuesPerVariable[i][index[i]];
                }
                try
                {
                    double result = new Parser(TextBoxParametersCalculateFormula.Text, values).Parse();
                    SelectedCalculatedValues.Add(_storageType == StorageType.Integer ? (object)(int)Math.Round(result) : result);
                }
                catch (Exception)
                {
                }
                int k = _names.Count - 1;
                while (k >= 0 && ++index[k] == _valuesPerVariable[k].Count)
                {
                    index[k] = 0;
                    k--;
                }
                if (k < 0)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Recursive descent: expression = term {(+|-) term}; term = factor {(*|/) factor};
        /// factor = (+|-) factor | primary [^ factor]; primary = number | name | ( expression ).
        /// </summary>
        private class Parser
        {
            private readonly string _text;
            private readonly Dictionary<string, object> _values;
            private int _pos;

            public Parser(string text, Dictionary<string, object> values)
            {
                _text = text ?? "";
                _values = values;
            }

            public double Parse()
            {
                double value = Expression();
                if (Peek() != '\0')
                {
                    throw new FormatException("Unexpected '" + Peek() + "' at " + _pos);
                }
                return value;
            }

            private double Expression()
            {
                double value = Term();
                while (Peek() == '+' || Peek() == '-')
                {
                    value = _text[_pos++] == '+' ? value + Term() : value - Term();
                }
                return value;
            }

            private double Term()
            {
                double value = Factor();
                while (Peek() == '*' || Peek() == '/')
                {
                    value = _text[_pos++] == '*' ? value * Factor() : value / Factor();
                }
                return value;
            }

            private double Factor()
            {
                if (Peek() == '+' || Peek() == '-')
                {
                    return _text[_pos++] == '+' ? Factor() : -Factor();
                }
                double value = Primary();
                if (Peek() == '^')
                {
                    _pos++;
                    value = Math.Pow(value, Factor());
                }
                return value;
            }

            private double Primary()
            {
                char c = Peek();
                int start = _pos;
                if (c == '(')
                {
                    _pos++;
                    double value = Expression();
                    if (Peek() != ')')
                    {
                        throw new FormatException("Missing ')' at " + _pos);
                    }
                    _pos++;
                    return value;
                }
                if (char.IsDigit(c) || c == '.')
                {
                    while (_pos < _text.Length && (char.IsDigit(_text[_pos]) || _text[_pos] == '.'))
                    {
                        _pos++;
                    }
                    return double.Parse(_text.Substring(start, _pos - start), CultureInfo.InvariantCulture);
                }
                if (char.IsLetter(c) || c == '_')
                {
                    while (_pos < _text.Length && (char.IsLetterOrDigit(_text[_pos]) || _text[_pos] == '_'))
                    {
                        _pos++;
                    }
                    string name = _text.Substring(start, _pos - start);
                    if (!_values.TryGetValue(name, out object value))
                    {
                        throw new FormatException("Unknown variable '" + name + "'");
                    }
                    return Convert.ToDouble(value ?? throw new InvalidOperationException("No value for '" + name + "'"), CultureInfo.InvariantCulture);
                }
                throw new FormatException("Unexpected '" + c + "' at " + _pos);
            }

            /// <summary>
            /// The next character after spaces, or '\0' at the end.
            /// </summary>
            private char Peek()
            {
                while (_pos < _text.Length && char.IsWhiteSpace(_text[_pos]))
                {
                    _pos++;
                }
                return _pos < _text.Length ? _text[_pos] : '\0';
            }
        }
    }
}
