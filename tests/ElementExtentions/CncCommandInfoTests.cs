using System.Collections.Generic;
using MeldaBex.ElementExtentions.StorageClasses.CNC.DataClasses;
using Xunit;

namespace MeldaBex.Tests.ElementExtentions
{
  public class CncCommandInfoTests
  {
    [Fact]
    public void EachSetterTellsABoundViewWhichPropertyChanged()
    {
      var info = new CncCommandInfo();
      var changed = new List<string>();
      info.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

      info.Command = CncCommand.Raceway;
      info.CommandCode = "R1";
      info.DimensionFromStartEnd = 1;
      info.CommandLength = 2;
      info.CommandTolerance = 0.1;

      // Each setter raises exactly one event, in the order the setters ran, and names its own
      // property.
      Assert.Equal(new[] { "Command", "CommandCode", "DimensionFromStartEnd", "CommandLength", "CommandTolerance" }, changed);
    }
  }
}
