using System;
using System.IO;
using Autodesk.Revit.DB;
using Xunit;

namespace MeldaBex.Tests.Host
{
  /// <summary>
  /// Tests in this collection change Console.Out and AppDomain data, so xUnit runs them one at a
  /// time.
  /// </summary>
  [Collection("AppDomain settings")]
  public class RafterCommandsTests
  {
    /// <summary>The README's start of the roof lookup on the shipped rafters: the saved model holds the roof marks.</summary>
    [Fact]
    public void HostRunsTheRoofLookupCommandOnTheRafters()
    {
      string dir = AppDomain.CurrentDomain.BaseDirectory;
      // A copy in a fresh temp folder keeps the shipped model untouched, since the host saves its
      // output next to the input.
      string model = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "rafters.xml");
      Directory.CreateDirectory(Path.GetDirectoryName(model));
      File.Copy(Path.Combine(dir, "GeometryAnalyzer", "rafters.xml"), model);
      var output = new StringWriter();
      TextWriter console = Console.Out;
      Console.SetOut(output);
      try
      {
        RevitHost.Program.Main(new[] { Path.Combine(dir, "MeldaBex.Revit.Extentions.addin"), model, "RafterRoofLookupCommand" });
      }
      finally
      {
        // Console.Out is process-wide, so it is restored even if Main throws.
        Console.SetOut(console);
      }

      Assert.Contains("Execute MeldaBex.Revit.Extentions.Commands.RafterRoofLookupCommand: Succeeded", output.ToString());
      // "rafters.xml" with ChangeExtension gives "rafters.out.xml".
      Document saved = new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(Path.ChangeExtension(model, ".out.xml"));
      Assert.Equal("RB", saved.GetElement(new ElementId(203)).LookupParameter("FM HostMemberSortMark").AsString());
    }
  }
}
