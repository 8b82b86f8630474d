using MeldaBex.DebugUtilities;
using Xunit;

namespace MeldaBex.Tests.Utilities
{
  public class DebugUtilsTests
  {
    [Fact]
    public void PrivateMemoryOfThisProcessIsReported()
    {
      Assert.True(DebugUtils.GetCurrentProcessPrivateMemorySize64() > 0);
    }
  }
}
