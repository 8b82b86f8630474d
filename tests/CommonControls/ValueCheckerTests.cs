using MeldaBex.CommonControls.ValueChecking.Implementations;
using MeldaBex.CommonControls.ValueChecking.Interfaces;
using Xunit;

namespace MeldaBex.Tests.CommonControls
{
  public class ValueCheckerTests
  {
    /// <summary>
    /// Both checkers reject null. The integer checker rejects "2.5", and "3000000000" lies above
    /// Int32.MaxValue, so it fails as well.
    /// </summary>
    [Theory]
    [InlineData(false, "12", true)]
    [InlineData(false, "2.5", true)]
    [InlineData(false, "abc", false)]
    [InlineData(false, null, false)]
    [InlineData(true, "12", true)]
    [InlineData(true, "2.5", false)]
    [InlineData(true, "3000000000", false)]
    [InlineData(true, null, false)]
    public void CriteriaIsCheckedAsNumber(bool integer, string entry, bool valid)
    {
      IValueCheck<object> checker = integer ? new IntegerValueChecker() : (IValueCheck<object>)new DoubleValueChecker();

      Assert.Equal(valid, checker.CheckValue(entry));
      // The failure message is the same for both checkers, and it is empty on success.
      Assert.Equal(valid ? "" : "Value is not a number", checker.CheckMessage);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void GoodEntryClearsTheMessageOfAWrongOne(bool integer)
    {
      IValueCheck<object> checker = integer ? new IntegerValueChecker() : (IValueCheck<object>)new DoubleValueChecker();
      // This call fails and sets the message. The valid call that follows must clear it.
      checker.CheckValue("x");

      Assert.True(checker.CheckValue("4"));
      Assert.Equal("", checker.CheckMessage);
    }
  }
}
