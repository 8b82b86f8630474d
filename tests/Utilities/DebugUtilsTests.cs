using System;
using System.Diagnostics;
using System.IO;
using Autodesk.Revit.DB;
using MeldaBex.DebugUtilities;
using MeldaBex.Revit.Extentions.Common.FormulaCalculator;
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

    /// <summary>A formula parameter that holds no formula reads back as null; the caught failure goes to the trace with its source.</summary>
    [Fact]
    public void ACaughtFailureIsWrittenToTheTrace()
    {
      string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
      File.WriteAllText(file, "<Model><Element id='1'><Parameter name='FormulaData' storage='String'>7</Parameter></Element></Model>");
      Element element = new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(file).GetElement(new ElementId(1));
      File.Delete(file);
      var log = new StringWriter();
      var listener = new TextWriterTraceListener(log);
      Trace.Listeners.Add(listener);
      try
      {
        Assert.Null(FormulaData.Deserialize(element, "FormulaData"));
      }
      finally
      {
        Trace.Listeners.Remove(listener);
      }

      Assert.Contains("Deserialize(Autodesk.Revit.DB.Element element, string parameterName)", log.ToString());
      Assert.Contains(typeof(InvalidOperationException).FullName, log.ToString());
    }
  }
}
