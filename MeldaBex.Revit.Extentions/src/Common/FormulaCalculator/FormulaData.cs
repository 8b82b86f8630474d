/*
 * Holds formula definitions that pair a target parameter with a formula and a list of named
 * normative values, and moves them between an XML file, element string parameters and a formula
 * calculator. GetFormulaData loads a FormulaCalculator from a file resolved for the assembly and
 * document and filters its definitions by target parameter name. Serialize writes a whole
 * FormulaData as XML into an element parameter, and Deserialize reads it back. Calculate uses the
 * file definition only to learn which parameter holds that XML; the formula, values and target
 * then come from each element's own stored copy.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace MeldaBex.Revit.Extentions.Common.FormulaCalculator
{
    /// <summary>
    /// FormulaData class
    /// </summary>
    public class FormulaData
    {
        /// <summary>
        /// FormulaData Name.
        /// </summary>
        public string ParameterName;

        /// <summary>
        /// FormulaData Parameter Name.
        /// </summary>
        public string FormulaDataParameterName;

        /// <summary>
        /// FormulaData Formula.
        /// </summary>
        public string Formula;

        /// <summary>
        /// FormulaData Variables.
        /// </summary>
        public List<Variable> Variables;

        /// <summary>
        /// FormulaData NormativeData
        /// </summary>
        public NormativeData NormativeData;

        /// <summary>
        /// Creates a copy of the FormulaData.
        /// </summary>
        /// <param name="includeNormativeData">true if to include NormativeData</param>
        public FormulaData Clone(bool includeNormativeData)
        {
            // Builds a copy field by field, so the copy's item list and items are new objects
            // while the string fields share the same immutable strings.
            FormulaData formulaData = new FormulaData();
            formulaData.ParameterName= this.ParameterName;
            formulaData.FormulaDataParameterName = this.FormulaDataParameterName;
            formulaData.Formula = this.Formula;
            // The copy always starts with a new empty list, so whatever the source holds in
            // Variables is not carried over.
            formulaData.Variables = new List<Variable>();
            // When false, the copy's NormativeData stays null and GetItem on it returns null. When
            // true, the source's NormativeData and its item list must be set, since nothing here
            // catches the resulting NullReferenceException.
            if (includeNormativeData)
            {
                formulaData.NormativeData = new NormativeData();
                formulaData.NormativeData.NormativeDataItems = new List<NormativeDataItem>();
                foreach ( NormativeDataItem item in this.NormativeData.NormativeDataItems)
                {
                    // Each item goes through the copy constructor, so editing the copy's items
                    // leaves the source's items unchanged.
                    formulaData.NormativeData.NormativeDataItems.Add(new NormativeDataItem(item));
                }
            }
            return formulaData;
        }

        /// <summary>
        /// sets element string parameter equals to Serialize formula data.
        /// </summary>
        /// <returns> true if value of paramater is changed.</returns>
        public bool Serialize(Autodesk.Revit.DB.Element element)
        {
            try
            {
                // The whole object is serialized, NormativeData included, and this XML is the
                // string that Deserialize and Calculate later read back.
                string stringValue = MeldaBex.Revit.Extentions.Utilities.Serializer.SerializeXml(this);
                // The target parameter is named by FormulaDataParameterName, so that field must be
                // set before calling; the result of SetParameterValue is returned as is.
                return MeldaBex.ElementUtils.ParameterUtils.SetParameterValue(element, FormulaDataParameterName, stringValue);
            }
            catch (System.Exception ex)
            {

                // Any exception is logged and swallowed, so a false return covers both an
                // unchanged value and a failure.
                MeldaBex.DebugUtilities.DebugUtils.WriteLine(" Serialize(Autodesk.Revit.DB.Element element)  ", ex);
            }
            return false;
        }

        /// <summary>
        /// Gets the FormulaData from serialized element string parameter value.
        /// </summary>
        /// <param name="parameterName">string parameter value keeps serialized value</param>
        public static FormulaData Deserialize(Autodesk.Revit.DB.Element element, string parameterName)
        {
            try
            {
                string value = MeldaBex.ElementUtils.ParameterUtils.GetParameterValueString(element, parameterName);
                // A missing or empty parameter value gives null without attempting
                // deserialization.
                if (!string.IsNullOrEmpty(value))
                {
                    // The as-cast turns a result of another type into null, the same answer as an
                    // empty parameter.
                    return MeldaBex.Utilities.SerializationUtils.Serializer.DeserializeXml(value, typeof(FormulaData)) as FormulaData;
                }
            }
            catch (System.Exception ex)
            {

                MeldaBex.DebugUtilities.DebugUtils.WriteLine(" Deserialize(Autodesk.Revit.DB.Element element, string parameterName)  ", ex);
            }
            return null;
        }

        /// <summary>
        /// Gets list of FormulaData.
        /// </summary>
        /// <param name="parameterName">filtering purpose.</param>
        public static List<FormulaData> GetFormulaData(System.Reflection.Assembly assembly, Autodesk.Revit.DB.Document document, string FileName, string parameterName)
        {
            // Nothing in this method catches exceptions, so a bad path or file reaches the caller.
            string fullPath = MeldaBex.Revit.Extentions.Utilities.ProgramData.GetFullPath(assembly, document, FileName);
            FormulaCalculator formula = MeldaBex.Utilities.SerializationUtils.Serializer.DeserializeXml(typeof(FormulaCalculator), fullPath, false, false) as FormulaCalculator;
            // Matching uses string ==, which is ordinal and case-sensitive, so "Area" and "area"
            // select different definitions.
            return formula.FormulaDataList.Where(item => item.ParameterName == parameterName).ToList();
        }

        /// <summary>
        /// Calculates Values. value is showed by MeldaBex.ElementUtils.ParameterUtils.GetParameterValueString(element, FormulaDataParameterName) as serialized xml string of FormulaData.
        /// </summary>
        public static void Calculate(System.Reflection.Assembly assembly, Autodesk.Revit.DB.Document document, string FileName, string parameterName, List<Autodesk.Revit.DB.Element> elements)
        {
            //Get FormulaData for parameterName
            List<FormulaData> foundlist = GetFormulaData(assembly, document, FileName, parameterName);

            //only one can exist.
            if (foundlist.Count != 1)
            {
                // Zero matches and more than one match are treated alike: no element is read or
                // changed.
                return;
            }

            // Only the name of the parameter holding the XML is taken from the file definition;
            // everything else used below comes from each element.
            string FormulaDataParameterName = foundlist[0].FormulaDataParameterName;

            foreach (Autodesk.Revit.DB.Element element in elements)
            {
                // Elements with no stored value are skipped without any message.
                string value = MeldaBex.ElementUtils.ParameterUtils.GetParameterValueString(element, FormulaDataParameterName);
                if (!string.IsNullOrEmpty(value))
                {
                    FormulaData formulaData = MeldaBex.Utilities.SerializationUtils.Serializer.DeserializeXml(value, typeof(FormulaData)) as FormulaData;
                    if (formulaData != null)
                    {
                        System.Collections.Generic.Dictionary<string, object> variables = new Dictionary<string, object>();
                        System.Collections.Generic.List<List<object>> values = new List<List<object>>();

                        // Each item becomes one variable with a one-value column. Items A=2 and
                        // B=3 give variables {A:null, B:null} and values [[2],[3]]. A null Value
                        // is passed as null. Dictionary.Add throws on a repeated name, and nothing
                        // here catches it, so the remaining elements are not processed.
                        foreach (NormativeDataItem item in formulaData.NormativeData.NormativeDataItems)
                        {
                            variables.Add(item.Name, null);
                            List<object> list = new List<object>();
                            list.Add(item.Value);
                            values.Add(list);
                        }                       
                        // The nested initializer sets Text on the object already held by
                        // TextBoxParametersCalculateFormula rather than creating a new one.
                        MeldaBex.Revit.Extentions.CalculateValue.CalculateValue calculator = new MeldaBex.Revit.Extentions.CalculateValue.CalculateValue(variables, values, Autodesk.Revit.DB.StorageType.Double) { TextBoxParametersCalculateFormula={Text = formulaData.Formula} };
                        calculator.Calculate();
                        List<object> objects = calculator.SelectedCalculatedValues;
                        // Zero results or several results leave the element's parameter unchanged.
                        if (objects.Count==1)
                        {
                            double val = System.Convert.ToDouble(objects[0]);
                            // The target is the ParameterName from the element's stored copy, not
                            // from the file definition. The success flag of the write is ignored.
                            MeldaBex.ElementUtils.ParameterUtils.SetParameterValue(element, formulaData.ParameterName, val);
                        }
                    }
                }

            }
            
        }

        public NormativeDataItem GetItem(string name)
        {
            try
            {
                // Returns the first item whose name matches exactly. A null NormativeData or item
                // list throws inside the try, is logged, and ends in null, just like a name that
                // is not found.
                foreach (NormativeDataItem item in this.NormativeData.NormativeDataItems)
                {
                    if (item.Name == name)
                    {
                        return item;
                    }
                }
            }
            catch (System.Exception ex)
            {

                MeldaBex.DebugUtilities.DebugUtils.WriteLine(" aaaa  ", ex);
            }
            return null;
        }
    }

    /// <summary>
    /// Holds the named items that Clone copies, GetItem searches and Calculate turns into
    /// calculator variables.
    /// </summary>
    public class NormativeData
    {
        public List<NormativeDataItem> NormativeDataItems;
    }


    /// <summary>
    /// constant or parameter of Data
    /// </summary>
    public class NormativeDataItem
    {
        /// <summary>
        /// Name of the Data
        /// </summary>
        public string Name;

        /// <summary>
        /// parameter value. if null use calculator to get value.
        /// </summary>
        public double? Value;


        /// <summary>
        /// Data Source: Parameter, Constant or Calculator.
        /// </summary>
        public NormativeDataItemSource Source;
        
        
        /// <summary>
        /// Assembly Name of User Defined Calculation function.
        /// </summary>
        public string FileName;

        /// <summary>
        /// BuiltInParameter if of Parameter.
        /// </summary>
        public BuiltInParameter? BuiltInParameter;


        /// <summary>
        /// Copied by both the copy constructor and Clone along with the other six fields.
        /// </summary>
        public DisplayUnitType? CalculationDisplayUnitType;

        /// <summary>
        /// UnitTypeId.GetTypeId(CalculationDisplayUnitType.Value) where CalculationDisplayUnitType limited value is availble in Revit.
        /// </summary>
        public string CalculationUnit;

        /// <summary>
        /// Declaring the copy constructor removes the implicit parameterless one, so it is written
        /// out here; Clone relies on it.
        /// </summary>
        public NormativeDataItem()
        { }

        /// <summary>
        /// Copy constructor
        /// </summary>
        public NormativeDataItem(NormativeDataItem item)
        {
            // All seven fields are strings, enums or nullable value types, so a field-wise copy
            // leaves no mutable state shared with the source.
            this.Name = item.Name;
            this.Value = item.Value;
            this.Source = item.Source;
            this.FileName = item.FileName;
            this.CalculationUnit = item.CalculationUnit;
            this.BuiltInParameter = item.BuiltInParameter;
            this.CalculationDisplayUnitType = item.CalculationDisplayUnitType;
        }
        /// <summary>
        /// Produces the same result as the copy constructor, reached from the source item instead
        /// of the new one.
        /// </summary>
        public NormativeDataItem Clone()
        {
            NormativeDataItem item = new NormativeDataItem();                        
            item.Name = this.Name;
            item.Value = this.Value;
            item.Source = this.Source;
            item.FileName = this.FileName;
            item.CalculationUnit = this.CalculationUnit;
            item.BuiltInParameter = this.BuiltInParameter;
            item.CalculationDisplayUnitType = this.CalculationDisplayUnitType;
            return item;
        }

    }

    /// <summary>
    /// Has no members. FormulaData.Variables holds instances of it, and FormulaData.Clone gives
    /// every copy an empty list of them.
    /// </summary>
    public class Variable
    {

    }
}
