using System;
using Autodesk.Revit.DB;
using MeldaBex.CommonControls.ValueChecking.Implementations;
using MeldaBex.CommonControls.ValueConverter.Implementations;
using Xunit;

namespace MeldaBex.Tests.CommonControls
{
  public class UnitCriteriaTests
  {
    /// <summary>
    /// Only a bare number in document units is valid, so "3 m" fails. Null fails with a message
    /// naming the unit type, and an undefined unit type fails with its own message.
    /// </summary>
    [Theory]
    [InlineData(UnitType.UT_Length, "3048", true, "")]
    [InlineData(UnitType.UT_Length, "3 m", false, "Value is not valid Length")]
    [InlineData(UnitType.UT_Angle, null, false, "Value is not valid Angle")]
    [InlineData(UnitType.UT_Undefined, "3048", false, "Value could not be converted")]
    public void CriteriaIsCheckedInDocumentUnits(UnitType unitType, string entry, bool valid, string message)
    {
      var checker = new ApiValueChecker(FramingModel.Open(), unitType);

      Assert.Equal(valid, checker.CheckValue(entry));
      Assert.Equal(message, checker.CheckMessage);
    }

    [Theory]
    [InlineData(UnitType.UT_Length, "3048", 10.0, "3048")]
    [InlineData(UnitType.UT_Angle, "90", Math.PI / 2, "90.00")]
    public void CriteriaIsConvertedBetweenDocumentAndInternalUnits(UnitType unitType, string shown, double api, string shownAgain)
    {
      Document doc = FramingModel.Open();

      // 3048 mm is 10 internal feet, and 90 degrees is π/2 radians. The values are compared to 9
      // decimal places.
      Assert.Equal(api, (double)new ToApiValueConverter(doc, unitType).Convert(shown), 9);
      // The angle comes back with two decimals and the length with none.
      Assert.Equal(shownAgain, new FromApiValueConverter(doc, unitType).Convert(api));
    }

    [Fact]
    public void WhatCannotBeConvertedBecomesZero()
    {
      Document doc = FramingModel.Open();

      // Failed conversions return 0 rather than throwing: unparsable text, an undefined or custom
      // unit type, or a value that is not a double.
      Assert.Equal(0, new ToApiValueConverter(doc, UnitType.UT_Length).Convert("abc"));
      Assert.Equal(0, new ToApiValueConverter(doc, UnitType.UT_Undefined).Convert("3048"));
      Assert.Equal("0", new FromApiValueConverter(doc, UnitType.UT_Length).Convert("abc"));
      Assert.Equal("0", new FromApiValueConverter(doc, UnitType.UT_Custom).Convert(10.0));
    }
  }
}
