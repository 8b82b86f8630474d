using Autodesk.Revit.DB;
using MeldaBex.CommonControls.ValueProviders;
using MeldaBex.CommonControls.ValueProviders.Interfaces;
using Xunit;

namespace MeldaBex.Tests.CommonControls
{
  public class ValueProviderTests
  {
    /// <summary>
    /// The type and family providers reach the rafter's type 11 and its family 10.
    /// </summary>
    private static IValueProvider<Element, Parameter> Provider(string name)
    {
      switch (name)
      {
        case "instance built-in": return new ParameterByBuiltInProvider(BuiltInParameter.ALL_MODEL_MARK);
        case "instance name": return new ParameterByParameterNameProvider("Mark");
        case "type built-in": return new ParameterByTypeBuiltInProvider(BuiltInParameter.ALL_MODEL_MARK);
        case "type name": return new ParameterByTypeParameterNameProvider("Mark");
        case "family built-in": return new ParameterByFamilyBuiltInProvider(BuiltInParameter.STRUCTURAL_MATERIAL_TYPE);
        case "family name": return new ParameterByFamilyParameterNameProvider("Material");
        // "Code" exists both shared and not shared at the instance and type levels, so the boolean
        // flag picks which of the two is returned.
        case "instance shared": return new ParameterByParameterNameProviderAndSharedOrNot("Code", true);
        case "instance not shared": return new ParameterByParameterNameProviderAndSharedOrNot("Code", false);
        case "type shared": return new ParameterByTypeParameterNameProviderAndSharedOrNot("Code", true);
        default: return new ParameterByTypeParameterNameProviderAndSharedOrNot("Code", false);
      }
    }

    [Theory]
    [InlineData("instance built-in", "B-01")]
    [InlineData("instance name", "B-01")]
    [InlineData("type built-in", "T-50")]
    [InlineData("type name", "T-50")]
    [InlineData("family built-in", "Wood")]
    [InlineData("family name", "Wood")]
    [InlineData("instance shared", "S1")]
    [InlineData("instance not shared", "P1")]
    [InlineData("type shared", "TS")]
    [InlineData("type not shared", "TP")]
    public void ParameterIsFoundOnTheInstanceTypeOrFamily(string provider, string rafterValue)
    {
      Document doc = FramingModel.Open();

      Assert.Equal(rafterValue, Provider(provider).Provide(doc.Rafter()).AsString());
      // Every provider returns null for the wall, which has none of these parameters, rather than
      // throwing.
      Assert.Null(Provider(provider).Provide(doc.Wall()));
    }

    /// <summary>
    /// "value string" reads the display text 3048 mm. A written 20.0 is taken in internal feet, so
    /// it reads back as 6096 mm.
    /// </summary>
    [Theory]
    [InlineData("integer", "Count", 4, 5, 5)]
    [InlineData("double", "Length", 10.0, 12.5, 12.5)]
    [InlineData("string", "Mark", "B-01", "B-02", "B-02")]
    [InlineData("value string", "Length", "3048", 20.0, "6096")]
    public void ValueIsReadAndWritten(string kind, string parameter, object read, object written, object readAfter)
    {
      Document doc = FramingModel.Open();
      var parameterProvider = new ParameterByParameterNameProvider(parameter);
      IValueGeterAndSetter<Element, object> valueProvider =
        kind == "integer" ? new IntegerByParamValueProvider(parameterProvider)
        : kind == "double" ? new DoubleByParamValueProvider(parameterProvider)
        : kind == "string" ? new StringByParamValueProvider(parameterProvider)
        : (IValueGeterAndSetter<Element, object>)new StringAsValueProviders(parameterProvider);

      Assert.Equal(read, valueProvider.Provide(doc.Rafter()));
      // The parameter write runs inside a started transaction on the document.
      using (var transaction = new Transaction(doc, "set"))
      {
        transaction.Start();
        Assert.True(valueProvider.SetValue(doc.Rafter(), written));
        transaction.Commit();
      }
      Assert.Equal(readAfter, valueProvider.Provide(doc.Rafter()));
    }

    [Fact]
    public void MissingOrReadOnlyParameterGivesTheDefaultAndIsNotWritten()
    {
      Document doc = FramingModel.Open();
      var missing = new IntegerByParamValueProvider(new EmptyParameterProvider());
      var readOnly = new StringByParamValueProvider(new ParameterByBuiltInProvider(BuiltInParameter.HOST_ID_PARAM));

      Assert.Equal(0, missing.Provide(doc.Rafter()));
      // A parameter the element lacks reads as the provider's default: 0 for an integer, "" for a
      // string.
      Assert.Equal("", new StringByParamValueProvider(new ParameterByParameterNameProvider("Length")).Provide(doc.SteelBeam()));
      using (var transaction = new Transaction(doc, "set"))
      {
        transaction.Start();
        Assert.False(missing.SetValue(doc.Rafter(), 1));
        // HOST_ID_PARAM is read-only, so SetValue returns false instead of throwing.
        Assert.False(readOnly.SetValue(doc.Rafter(), "21"));
        transaction.Commit();
      }
    }
  }
}
