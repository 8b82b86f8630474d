using System;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using MeldaBex.Revit.Extentions.Common.Controls.SortMark.Forms;
using MeldaBex.Revit.Extentions.Utilities;
using MeldaBex.Tests.SortMark;
using Xunit;

namespace MeldaBex.Tests.Host
{
  [Collection("AppDomain settings")]
  public class SortMarkCommandTests
  {
    /// <summary>The README's start of Sort Mark on the shipped beams: the parameter is chosen, OK marks every beam in the saved model.</summary>
    [Fact]
    public void HostRunsSortMarkOnTheSelectedBeamsCategory()
    {
      string dir = AppDomain.CurrentDomain.BaseDirectory;
      string model = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "sortmark.xml");
      Directory.CreateDirectory(Path.GetDirectoryName(model));
      File.Copy(Path.Combine(dir, "SortMark", "sortmark.xml"), model);
      var output = new StringWriter();
      TextWriter console = Console.Out;
      Console.SetOut(output);
      try
      {
        // The driver answers each form when it is shown; disposing it after Main stops it
        // answering.
        using (new DialogDriver()
          .On<InstaceTextParametersGetter.FormTextParameter>(f => f.buttonOK.PerformClick())   // "SortMark" is chosen at first
          .On<FormSortMark>(f => f.ButtonOK.PerformClick()))
        {
          // "203" is the selected element; every beam of its category is marked, not only this
          // one.
          RevitHost.Program.Main(new[] { Path.Combine(dir, "MeldaBex.Revit.Extentions.addin"), model, "SortMarkCommand", "203" });
        }
      }
      finally
      {
        Console.SetOut(console);
      }

      Assert.Contains("Execute MeldaBex.Revit.Extentions.Commands.SortMarkCommand: Succeeded", output.ToString());
      Document saved = new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(Path.ChangeExtension(model, ".out.xml"));
      // Range(201, 5) gives ids 201 to 205.
      Assert.All(Enumerable.Range(201, 5), id => Assert.False(string.IsNullOrEmpty(saved.GetElement(new ElementId(id)).LookupParameter("SortMark").AsString())));
    }
  }
}
