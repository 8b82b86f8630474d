using System;
using System.Collections.Generic;
using System.Linq;
using MeldaBex.CommonControls.Grouping;
using Xunit;

namespace MeldaBex.Tests.CommonControls
{
  public class GroupingTests
  {
    [Fact]
    public void GroupingShowsKeyAndTheHeldSequence()
    {
      var parts = new List<string> { "beam 1" };
      IGrouping<int, string> grouping = new Grouping<int, string>(7, parts);
      // The item added after construction shows up in the grouping, so the grouping enumerates the
      // list it was given rather than a snapshot.
      parts.Add("beam 2");

      Assert.Equal(7, grouping.Key);
      Assert.Equal(new[] { "beam 1", "beam 2" }, grouping.ToArray());
    }

    [Fact]
    public void NullSequenceIsRejected()
    {
      // The cast selects the IEnumerable<string> constructor for the null argument.
      Assert.Throws<ArgumentNullException>(() => new Grouping<int, string>(7, (IEnumerable<string>)null));
    }
  }
}
