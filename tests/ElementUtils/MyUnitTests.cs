using Autodesk.Revit.DB;
using MeldaBex.Revit.UnitUtilities;
using Xunit;

namespace MeldaBex.Tests.ElementUtils
{
  /// <summary>The model shows lengths in millimetres to 1 mm and angles in degrees to 0.01.</summary>
  public class MyUnitTests
  {
    [Theory]
    [InlineData("1524", true, 5.0)]
    [InlineData(" 304.8 ", true, 1.0)]
    [InlineData("12 ft", false, 0.0)]
    [InlineData("", false, 0.0)]
    public void ParsesTextInTheDocumentsLengthUnit(string text, bool valid, double feet)
    {
      Document doc = Model.Open();
      bool ok = !valid;

      double value = MyUnit.ConvertToApiFromVisibleStringValue(text, doc, UnitType.UT_Length, ref ok);

      Assert.Equal(valid, ok);
      Assert.Equal(feet, value, 9);
    }

    [Fact]
    public void FormatsTheInternalValueRoundedToTheDocumentsAccuracy()
    {
      Document doc = Model.Open();
      bool ok = false;

      Assert.Equal("1524", MyUnit.ConvertFromApiToVisibleStringValue(5.0, doc, UnitType.UT_Length, ref ok));
      Assert.True(ok);
      Assert.Equal("3", MyUnit.ConvertFromApiToVisibleStringValue(0.01, doc, UnitType.UT_Length));   // 3.048 mm
      Assert.Equal(28.65, MyUnit.ConvertFromApiWithRounding(0.5, DisplayUnitType.DUT_DECIMAL_DEGREES, UnitType.UT_Angle, doc));
      Assert.Equal(28.64788975654, MyUnit.ConvertFromApiWithRounding(0.5, DisplayUnitType.DUT_DECIMAL_DEGREES, UnitType.UT_Angle, doc, true, true), 9);
    }

    [Theory]
    [InlineData(UnitType.UT_Length, true)]
    [InlineData(UnitType.UT_Undefined, false)]
    [InlineData(UnitType.UT_Custom, false)]
    public void OnlyRealUnitKindsAreValid(UnitType unitType, bool valid)
    {
      Assert.Equal(valid, MyUnit.IsValidUnitType(unitType));
    }
  }
}
