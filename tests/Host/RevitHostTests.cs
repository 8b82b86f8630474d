using System;
using System.IO;
using Xunit;

namespace MeldaBex.Tests.Host
{
  [Collection("AppDomain settings")]
  public class RevitHostTests
  {
    /// <summary>The README's start: the host loads the add-in from its manifest, starts it, opens and saves the model.</summary>
    [Fact]
    public void HostStartsTheAddInOpensAndSavesTheModel()
    {
      string dir = AppDomain.CurrentDomain.BaseDirectory;
      string model = Path.Combine(dir, "Host", "model.xml");
      // Cleared first so the assert below proves this run set the value.
      AppDomain.CurrentDomain.SetData("ApplicationData_Product3I", null);
      var output = new StringWriter();
      TextWriter console = Console.Out;
      Console.SetOut(output);
      int exitCode;
      try
      {
        // No command argument: the host only starts the add-in, opens and saves.
        exitCode = RevitHost.Program.Main(new[] { Path.Combine(dir, "MeldaBex.Revit.Extentions.addin"), model });
      }
      finally
      {
        Console.SetOut(console);
      }

      Assert.Contains("OnStartup: Succeeded", output.ToString());
      Assert.Equal(0, exitCode);
      Assert.Equal("MeldaBex", AppDomain.CurrentDomain.GetData("ApplicationData_Product3I"));
      // Unlike the other host tests, this one writes its output into the build's Host folder.
      Assert.True(File.Exists(Path.Combine(dir, "Host", "model.out.xml")));
    }
  }
}
