using System;
using System.Collections.Generic;
using System.Globalization;
using Autodesk.Revit.DB;
using MeldaBex.Revit.Extentions.Common.Controls.SortMark.Config;
using MeldaBex.Revit.Extentions.Common.Controls.SortMark.Controllers;
using Xunit;
using static MeldaBex.Tests.SortMark.SortMarkModel;
using ST = MeldaBex.Revit.Extentions.Common.Controls.SortMark.Config.SMParameter.ParameterStorageType;
using Src = MeldaBex.Revit.Extentions.Common.Controls.SortMark.Config.SMParameter.ParameterSource;

namespace MeldaBex.Tests.SortMark
{
  public class SMParameterReaderTests
  {
    private static SMParameter Parameter(SMConfig config, string kind)
    {
      var p = config.PredefinedParameters;
      switch (kind)
      {
        case "length": return Param("Length", ST.Double);
        case "type mark": return Param("Type Mark", ST.String, Src.Type);
        case "type shared": return Param("Profile", ST.String, Src.TypeShared);
        case "instance shared": return Param("Code", ST.String, Src.InstanceShared);
        case "host mark": return Param("Mark", ST.String, Src.Host);
        case "space": return Param("Space Code", ST.String, Src.Space);
        // Stored as an element id but shown as text, so the read yields the element's name.
        case "phase": return new SMParameter { Type = SMParameter.ParameterType.BuildInParameter, InternalName = "PHASE_CREATED", StorageType = ST.ElementId, DisplayType = ST.String };
        case "material": return p.ParameterStructuralMaterialType;
        // Other kinds go by reflection on "Parameter" + kind; an unknown kind finds no property
        // and throws NullReferenceException.
        default: return (SMParameter)typeof(SMPredefinedParameters).GetProperty("Parameter" + kind).GetValue(p);
      }
    }

    [Theory]
    [InlineData("length", false, "3048")]
    [InlineData("type mark", false, "TM1")]
    [InlineData("type shared", false, "HEA")]
    [InlineData("instance shared", false, "K0")]
    [InlineData("host mark", false, "F1")]
    [InlineData("space", false, "S1")]
    [InlineData("phase", false, "New Construction")]   // an element id shown as the element's name
    [InlineData("material", false, "2")]               // enums are off: the integer
    [InlineData("material", true, "C")]                // enums on: the value's mark
    [InlineData("PositionX", false, "305")]            // 1 ft, shown in millimetres
    [InlineData("LevelName", false, "Level 2")]
    [InlineData("LevelNumber", false, "2")]
    [InlineData("LevelElevation", false, "3048")]
    [InlineData("HostLevel", false, "")]                // the floor is on no level
    [InlineData("ElementUniqueId", false, "col-101")]
    [InlineData("RoomNumber", false, "101")]
    [InlineData("RoomId", false, "8")]
    [InlineData("FromRoomNumber", false, "")]
    public void ReadsTheValueOfAParameter(string kind, bool enums, string expected)
    {
      Document doc = Open(new Column("A", 1, 10, "m1"));
      SMConfig config = Config(doc);
      SMParameter parameter = Parameter(config, kind);
      config.EnableEnums = enums;
      // Maps material value 2 to "C"; it is applied only when EnableEnums is on.
      config.Enums.Add(new SMEnum { ParameterId = config.PredefinedParameters.ParameterStructuralMaterialType.ID() });
      config.Enums[config.PredefinedParameters.ParameterStructuralMaterialType.ID()].Marks.Items.Add(new SMEnumMark { Value = 2, Mark = "C" });

      object value = new SMParameterReader(new List<Element> { Get(doc, 101) }).GetParameterValueAsDBValue(Get(doc, 101), parameter, config, new List<Document>());

      // A missing value comes back as DBNull and is compared as ""; the invariant culture keeps
      // decimals independent of the machine.
      Assert.Equal(expected, value is DBNull ? "" : Convert.ToString(value, CultureInfo.InvariantCulture));
    }

    [Theory]
    [InlineData(false, 3048.4)]
    [InlineData(true, 3048.0)]    // rounded to the project's 1 mm
    public void RoundsToTheProjectUnitsWhenAsked(bool useProjectUnitRounding, double expected)
    {
      // 3048.4 / 304.8 ft is 3048.4 mm; rounding to 1 mm gives 3048.0.
      Document doc = Open(new Column("A", 1, 3048.4 / 304.8, "m1"));
      SMConfig config = Config(doc);
      config.UseProjectUnitRounding = useProjectUnitRounding;

      object value = new SMParameterReader(new List<Element>()).GetParameterValueAsDBValue(Get(doc, 101), Param("Length", ST.Double), config, new List<Document>());

      Assert.Equal(expected, (double)value, 6);
    }

    [Fact]
    public void AValueWithoutAMarkThrows()
    {
      Document doc = Open(new Column("A", 1, 10, "m1"));
      SMConfig config = Config(doc);
      config.EnableEnums = true;
      // The enum has no marks, so value 2 finds none and the lookup throws.
      config.Enums.Add(new SMEnum { ParameterId = config.PredefinedParameters.ParameterStructuralMaterialType.ID() });

      Assert.Throws<KeyNotFoundException>(() => new SMParameterReader(new List<Element>())
        .GetParameterValueAsDBValue(Get(doc, 101), config.PredefinedParameters.ParameterStructuralMaterialType, config, new List<Document>()));
    }

    [Fact]
    public void WritesTextNumbersAndIntegersAndClearsWithDBNull()
    {
      Document doc = Open(new Column("A", 1, 10, "m1"));
      Element column = Get(doc, 101);

      // Parameter writes need an open transaction.
      using (var t = new Transaction(doc, "write"))
      {
        t.Start();
        SMParameterWriter.SetParameterValueFromDBValue(column, Param("SortMark", ST.String), "A-1");
        SMParameterWriter.SetParameterValueFromDBValue(column, Param("Length", ST.Double), 2.5);
        // An Integer parameter accepts the text "7" and stores 7.
        SMParameterWriter.SetParameterValueFromDBValue(column, Param("Count", ST.Integer), "7");
        SMParameterWriter.SetParameterValueFromDBValue(column, Param("Type Mark", ST.String), "TM2");   // on the type
        // DBNull clears the value, so AsString then returns null.
        SMParameterWriter.SetParameterValueFromDBValue(column, Param("Mark", ST.String), DBNull.Value);
        t.Commit();
      }

      Assert.Equal("A-1", column.LookupParameter("SortMark").AsString());
      Assert.Equal(2.5, column.LookupParameter("Length").AsDouble());
      Assert.Equal(7, column.LookupParameter("Count").AsInteger());
      Assert.Equal("TM2", Get(doc, 6).LookupParameter("Type Mark").AsString());
      Assert.Null(column.LookupParameter("Mark").AsString());
    }
  }
}
