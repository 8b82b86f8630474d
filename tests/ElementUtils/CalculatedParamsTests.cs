using System.Globalization;
using Autodesk.Revit.DB;
using MeldaBex.ElementUtils;
using Xunit;

namespace MeldaBex.Tests.ElementUtils
{
  public class CalculatedParamsTests
  {
    private const int Wall = 401, Door = 502, Room = 600;

    private static string Text(object value)
    {
      switch (value)
      {
        case Parameter p: return p.AsString();
        case Element e: return e.Name;
        case double d: return d.ToString(CultureInfo.InvariantCulture);
        default: return (string)value;
      }
    }

    [Theory]
    [InlineData(Door, "Level", false, "Level 1")]
    [InlineData(Door, "Room Name", false, "Office")]        // the room on the door's "to" side
    [InlineData(Door, "Room Number", false, "101")]
    [InlineData(Door, "Department", false, "Sales")]
    [InlineData(Room, "Room Number", false, "101")]         // a room answers with its own number
    [InlineData(Door, "Space Name", false, "Office space")]
    [InlineData(Door, "Space Number", false, "S1")]
    [InlineData(Door, "Coordinate_X", false, "10")]         // location point, in feet
    [InlineData(Wall, "Coordinate_X", false, "10")]         // middle of the location line
    [InlineData(Door, "Mark", true, "D1")]                  // a native parameter by name
    [InlineData(Door, "Mark", false, null)]                 // unknown names are null without defaultToNative
    [InlineData(Wall, "Room Name", false, null)]            // the wall's box middle lies in no room
    public void GetsTheCalculatedParameterOfAnElement(int id, string name, bool defaultToNative, string expected)
    {
      Element element = Model.Open().GetElement(new ElementId(id));

      Assert.Equal(expected, Text(element.GetCalculatedParameter(name, defaultToNative)));
    }
  }
}
