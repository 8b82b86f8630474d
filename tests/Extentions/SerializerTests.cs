using System;
using System.IO;
using MeldaBex.Revit.Extentions.Utilities;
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

    public class NoParameterlessConstructor
    {
      public NoParameterlessConstructor(int value) { }
    }

    [Fact]
    public void SerializeXmlWritesTheObjectToAFileAndToAString()
    {
      string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
      Serializer.SerializeXml(new Sample { Name = "a", Value = 1.5 }, file);
      var read = (Sample)MeldaBex.Utilities.SerializationUtils.Serializer.DeserializeXml(typeof(Sample), file, true, true);
      File.Delete(file);

      string xml = Serializer.SerializeXml(new Sample { Name = "b", Value = 2 });
      var fromString = (Sample)MeldaBex.Utilities.SerializationUtils.Serializer.DeserializeXml(xml, typeof(Sample));

      Assert.Equal("a", read.Name);
      Assert.Equal(1.5, read.Value);
      Assert.Equal("b", fromString.Name);
    }

    /// <summary>
    /// Only a failure to start the serializer's compiler (ExternalException) is recorded and shown; a type
    /// the XmlSerializer refuses throws to the caller, and no file is written.
    /// </summary>
    [Fact]
    public void AnObjectThatCannotBeSerialisedThrowsAndWritesNoFile()
    {
      string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");

      Assert.Throws<InvalidOperationException>(() => Serializer.SerializeXml(new NoParameterlessConstructor(1), file));
      Assert.Throws<InvalidOperationException>(() => Serializer.SerializeXml(new NoParameterlessConstructor(1)));
      Assert.False(File.Exists(file));
    }
  }
}
