using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MeldaBex.Revit.Extentions.Utilities;
using MeldaBex.Tests.SortMark;
using Xunit;

namespace MeldaBex.Tests.Extentions
{
  public class SerializerTests
  {
    public class Sample
    {
      public string Name;
      public double Value;
    }

    /// <summary>
    /// The XmlSerializer refuses a type with no parameterless constructor.
    /// </summary>
    public class NoParameterlessConstructor
    {
      public NoParameterlessConstructor(int value) { }
    }

    [Fact]
    public void SerializeXmlWritesTheObjectToAFileAndToAString()
    {
      string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
      Serializer.SerializeXml(new Sample { Name = "a", Value = 1.5 }, file);
      // Read back with the other Serializer, so the test also checks that both agree on the
      // format.
      var read = (Sample)MeldaBex.Utilities.SerializationUtils.Serializer.DeserializeXml(typeof(Sample), file, true, true);
      File.Delete(file);

      string xml = Serializer.SerializeXml(new Sample { Name = "b", Value = 2 });
      var fromString = (Sample)MeldaBex.Utilities.SerializationUtils.Serializer.DeserializeXml(xml, typeof(Sample));

      Assert.Equal("a", read.Name);
      Assert.Equal(1.5, read.Value);
      Assert.Equal("b", fromString.Name);
    }

    /// <summary>
    /// A type the XmlSerializer refuses is recorded and shown, like a failure to start its compiler: nothing
    /// is thrown, no file is written and the string forms give an empty string.
    /// </summary>
    [Fact]
    public void AnObjectThatCannotBeSerialisedIsReportedAndWritesNothing()
    {
      string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
      var shown = new List<string>();
      string xml, xmlOfT;
      Action<Form> close = f => { shown.Add(f.GetType().Name); f.Close(); };
      // Each of the three calls shows one dialog. Every handler matches any form and closes it, so
      // the test never blocks waiting for a click.
      using (new DialogDriver().On(f => true, close).On(f => true, close).On(f => true, close))
      {
        Serializer.SerializeXml(new NoParameterlessConstructor(1), file);
        xml = Serializer.SerializeXml(new NoParameterlessConstructor(1));
        xmlOfT = Serializer.SerializeXml<NoParameterlessConstructor>(new NoParameterlessConstructor(1));
      }

      Assert.False(File.Exists(file));
      Assert.Equal("", xml);
      Assert.Equal("", xmlOfT);
      // Dialogs are told apart by type name, so this counts exactly the three message boxes.
      Assert.Equal(3, shown.Count(n => n.Contains("MessageBox")));
    }
  }
}
