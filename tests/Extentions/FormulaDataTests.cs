using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.DB;
using MeldaBex.Revit.Extentions.Common.FormulaCalculator;
using MeldaBex.Utilities.AppDomainUtils;
using Xunit;

namespace MeldaBex.Tests.Extentions
{
  public class FormulaDataTests
  {
    /// <summary>
    /// One element, id 1: an empty string parameter for the serialized formula and a double target
    /// preset to 7, which the two failing cases expect to find unchanged.
    /// </summary>
    private const string Model =
      "<Model><Element id='1' name='Slab'>" +
      "<Parameter name='FormulaData' storage='String' /><Parameter name='Result' storage='Double'>7</Parameter>" +
      "</Element></Model>";

    private static Document Open(string folder)
    {
      string file = Path.Combine(folder, "model.xml");
      File.WriteAllText(file, Model);
      return new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(file);
    }

    private static FormulaData Data(string formula, double? a, double? b)
    {
      return new FormulaData
      {
        ParameterName = "Result",
        FormulaDataParameterName = "FormulaData",
        Formula = formula,
        NormativeData = new NormativeData
        {
          NormativeDataItems = new List<NormativeDataItem>
          {
            new NormativeDataItem { Name = "a", Value = a, Source = NormativeDataItemSource.Constant },
            new NormativeDataItem { Name = "b", Value = b, Source = NormativeDataItemSource.Constant },
          }
        }
      };
    }

    /// <summary>
    /// The definitions file in the program-data folder names the parameter the formula is kept in; each
    /// element's own formula is evaluated and written into its target parameter. An item without a value,
    /// or a formula that cannot be evaluated, leaves the target unchanged.
    /// </summary>
    [Theory]
    [InlineData("(a + b) * 2 ^ 2 - a / 4", 2.0, 3.0, 19.5)]
    [InlineData("-a ^ 2 + 2 ^ 3 ^ 2 - -b", 2.0, 3.0, 511.0)]
    [InlineData("a * b", 2.0, null, 7.0)]
    [InlineData("a * (b", 2.0, 3.0, 7.0)]
    public void CalculateWritesEachElementsFormulaResult(string formula, double? a, double? b, double expected)
    {
      // A fresh folder per run keeps each run's Formulas.xml and model.xml apart.
      string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
      Directory.CreateDirectory(folder);
      // The program-data folder is pointed here so that "Formulas.xml" below is looked up in this
      // folder.
      ConfigAppDomain.SetComponentProgramDataForlder(folder);
      // Two definitions; asking for "Result" must return only the second.
      var definitions = new FormulaCalculator
      {
        FormulaDataList = new List<FormulaData>
        {
          new FormulaData { ParameterName = "Other", FormulaDataParameterName = "OtherFormula" },
          new FormulaData { ParameterName = "Result", FormulaDataParameterName = "FormulaData" },
        }
      };
      MeldaBex.Revit.Extentions.Utilities.Serializer.SerializeXml(definitions, Path.Combine(folder, "Formulas.xml"));
      Document doc = Open(folder);
      Element slab = doc.GetElement(new ElementId(1));
      var assembly = typeof(FormulaData).Assembly;

      // Serialize writes a parameter, so it runs inside a started transaction.
      using (var t = new Transaction(doc, "formula"))
      {
        t.Start();
        bool stored = Data(formula, a, b).Serialize(slab);
        FormulaData readBack = FormulaData.Deserialize(slab, "FormulaData");
        List<FormulaData> found = FormulaData.GetFormulaData(assembly, doc, "Formulas.xml", "Result");
        FormulaData.Calculate(assembly, doc, "Formulas.xml", "Result", new List<Element> { slab });
        t.Commit();

        Assert.True(stored);
        Assert.Equal(formula, readBack.Formula);
        Assert.Equal(b, readBack.NormativeData.NormativeDataItems[1].Value);
        Assert.Equal("FormulaData", Assert.Single(found).FormulaDataParameterName);
      }
      // Checked after commit, to 9 places. (2 + 3) * 2^2 - 2 / 4 = 20 - 0.5 = 19.5. For -2^2 +
      // 2^3^2 - -3 the power binds before unary minus and groups to the right: -4 + 2^9 + 3 = 511.
      Assert.Equal(expected, slab.LookupParameter("Result").AsDouble(), 9);
      Directory.Delete(folder, true);
    }
  }
}
