using System.Linq;
using Autodesk.Revit.DB;
using MeldaBex.CommonControls.Filtering.Implementations.CriteriaComparers;
using MeldaBex.CommonControls.Filtering.Implementations.Filters.ParameterFilters;
using MeldaBex.CommonControls.Filtering.Interfaces;
using MeldaBex.CommonControls.ValueConverter.Implementations;
using MeldaBex.CommonControls.ValueProviders;
using Xunit;

namespace MeldaBex.Tests.CommonControls
{
  public class ParameterValueFilterTests
  {
    /// <summary>
    /// The comparer is found by class name across all the criteria lists plus two extra comparers.
    /// First throws if a name in the data matches none of them.
    /// </summary>
    private static ICriteriaComparer<object> Comparer(string name) =>
      CriteriaProvider.GetAllDoubleCriteriaComparers().Concat(CriteriaProvider.GetAllStringCriteriaComparers()).Concat(CriteriaProvider.GetAllYesNoCriterias())
        .Concat(new ICriteriaComparer<object>[] { new IsStringNotEmpty(), new EmptyCriteriaComparer() })
        .First(c => c.GetType().Name == name);

    // The rafter is 3048 mm long, counts 4, is marked "B-01" and load bearing; the steel beam has no length nor count,
    // an empty mark and is not load bearing. Lengths are typed in millimetres, as the filter rows convert them.
    [Theory]
    [InlineData("Length", "IsDoubleEqual", "3048.0000001", true, false)]
    [InlineData("Length", "IsDoubleNotEqual", "3048", false, true)]
    [InlineData("Length", "IsDoubleLess", "3048", false, true)]
    [InlineData("Length", "IsDoubleLessOrEquals", "3047.9999999", true, true)]
    [InlineData("Length", "IsDoubleGreater", "1000", true, false)]
    [InlineData("Length", "IsDoubleGreaterOrEqauls", "3048.0000001", true, false)]
    [InlineData("Count", "IsDoubleLess", "", true, true)]
    [InlineData("Length", "ParameterNotNullCriteriaComparer", "", true, false)]
    [InlineData("Length", "ParameterNullCriteriaComparer", "", false, true)]
    [InlineData("Mark", "IsStringEqual", "b-01", true, false)]
    [InlineData("Mark", "IsStringNotEqual", "B-02", true, false)]
    [InlineData("Mark", "IsStringBeginsWith", "B-", true, false)]
    [InlineData("Mark", "IsStringDoesNotBeginsWith", "B-", false, false)]
    [InlineData("Mark", "IsStringContains", "-0", true, false)]
    [InlineData("Mark", "IsStringDoesNotContains", "x", true, false)]
    [InlineData("Mark", "IsStringEndsWith", "01", true, false)]
    [InlineData("Mark", "IsStringDoesNotEndsWith", "01", false, false)]
    [InlineData("Mark", "IsStringNotEmpty", "", true, false)]
    [InlineData("Mark", "IsStringEqual", " ", true, true)]
    [InlineData("Load Bearing", "BooleanYes", "", true, false)]
    [InlineData("Load Bearing", "BooleanNo", "", false, true)]
    [InlineData("Load Bearing", "EmptyCriteriaComparer", "", true, true)]
    public void ElementsAreKeptByTheComparerOnTheParameterValue(string parameter, string comparer, string criteria, bool rafter, bool steelBeam)
    {
      Document doc = FramingModel.Open();
      // The defaults read Mark as a string and pass the criteria through unconverted. Length and
      // the integer parameters replace them below.
      var filter = new ParameterValueFilter
      {
        Criteria = criteria,
        CriteriaComparer = Comparer(comparer),
        CriteriaValueConverterToApi = new EmptyValueConverter(),
        ValueProvider = new StringByParamValueProvider(new ParameterByBuiltInProvider(BuiltInParameter.ALL_MODEL_MARK)),
      };
      if (parameter == "Length")
      {
        filter.ValueProvider = new DoubleByParamValueProvider(new ParameterByParameterNameProvider(parameter));
        filter.CriteriaValueConverterToApi = new ToApiValueConverter(doc, UnitType.UT_Length);
      }
      else if (parameter != "Mark")
      {
        // Count and Load Bearing are read as integers, even when a double or yes/no comparer
        // judges them.
        filter.ValueProvider = new IntegerByParamValueProvider(new ParameterByParameterNameProvider(parameter));
      }

      // The rows show the rules being checked. Double comparisons tolerate 1e-7 mm, so
      // 3048.0000001 equals 3048. String equality ignores case. An empty or blank criteria accepts
      // every element. An empty mark fails even the negated string comparers. A missing length
      // passes NotEqual, Less and LessOrEquals and fails the rest.
      Assert.Equal(rafter, filter.Belongs(doc.Rafter()));
      Assert.Equal(steelBeam, filter.Belongs(doc.SteelBeam()));
    }

    [Fact]
    public void WithoutComparerEveryElementBelongs()
    {
      // With no comparer, the criteria is ignored and every element belongs.
      Assert.True(new ParameterValueFilter { Criteria = "x" }.Belongs(FramingModel.Open().SteelBeam()));
    }
  }
}
