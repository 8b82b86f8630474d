using System;
using System.IO;
using System.Linq;
using System.Xml;
using Ac.Revit.SmartBrowserDock.Common.Construction;
using MeldaBex.Repository.Common;
using MeldaBex.Repository.Data.Factory.Implemantations;
using MeldaBex.Repository.Data.Factory.Interfaces;
using MeldaBex.Repository.Data.Xml.Implemantations;
using MeldaBex.Repository.Data.Xml.Interfaces;
using MeldaBex.Repository.Repositories.Implementations;
using Xunit;

namespace MeldaBex.Tests.Repository
{
  public class Settings
  {
    public string Name { get; set; }
  }

  public class DefaultSettings : IFactory<Settings>
  {
    public Settings Construct() => new Settings { Name = "default" };
  }

  public class XmlRepositoryTests : IDisposable
  {
    /// <summary>
    /// A unique folder per test instance; Dispose deletes it after each test.
    /// </summary>
    private readonly string folder = Path.Combine(Path.GetTempPath(), "repo-" + Guid.NewGuid().ToString("N"));

    public void Dispose()
    {
      if (Directory.Exists(folder)) Directory.Delete(folder, true);
    }

    [Fact]
    public void FileRepositorySavesLoadsAndFallsBackToTheDefaultWrittenBack()
    {
      string path = Path.Combine(folder, "sub", "settings.xml");
      // The "sub" folder does not exist yet; writing back the default creates it.
      var repository = new XmlFileRepository<Settings>(path, new XmlFullReader<Settings>(path), new DefaultSettings());

      Assert.Equal("default", repository.Load().Name);
      Assert.True(File.Exists(path));

      Assert.True(repository.Save(new Settings { Name = "saved" }));
      Assert.Equal("saved", repository.Load().Name);

      // An unreadable file falls back to the default both through the repository and the reader
      // alone.
      File.WriteAllText(path, "not xml");
      Assert.Equal("default", repository.Load().Name);
      Assert.Equal("default", new XmlFullReader<Settings>(path).DeserializeItem().Name);

      Assert.True(repository.Delete());
      // Deleting a missing file returns false rather than throwing.
      Assert.False(repository.Delete());
      // Without a default factory a missing file loads as null.
      Assert.Null(new XmlFileRepository<Settings>(path, new XmlFullReader<Settings>(path)).Load());
    }

    [Fact]
    public void DirectoryRepositoryKeepsOneFilePerName()
    {
      var repository = new XmlDirecotoryRepository<Settings>(folder, new XmlFullReaderFactory<Settings>(), new DefaultSettings());
      repository.Save("a.xml", new Settings { Name = "A" });

      Assert.Equal("A", repository.Load("a.xml").Name);
      Assert.Equal("default", repository.Load("b.xml").Name);
      // Loading a missing name writes the default under that name.
      Assert.True(File.Exists(Path.Combine(folder, "b.xml")));
      Assert.True(repository.Delete("a.xml"));
      Assert.False(repository.Delete("a.xml"));

      var byDelegate = new XmlDirecotoryRepository<Settings>(folder, new QuickFactory<IXmlReader<Settings>, string>(p => new XmlFullReader<Settings>(p)));
      // No default factory here, so a missing name gives null.
      Assert.Null(byDelegate.Load("c.xml"));
      Assert.Throws<ArgumentNullException>(() => new QuickFactory<Settings, string>(null));
    }

    [Fact]
    public void RepositoryWithMaybeSavesLoadsAndDeletes()
    {
      Directory.CreateDirectory(folder);
      string path = Path.Combine(folder, "maybe.xml");
      var repository = new XmlFileRepositoryWithMaybe<Settings>(path, new XmlFullReaderWithMaybe<Settings>(path));

      // Before the file exists the lookup is None, not an exception.
      Assert.False(repository.Load("maybe").HasValue);
      repository.Save(new Settings { Name = "kept" });
      Assert.Equal("kept", repository.Load().Single().Name);
      Assert.Equal("kept", repository.Load("maybe").Value.Name);

      File.WriteAllText(Path.Combine(folder, "broken.xml"), "<Settings>");
      var reader = new XmlFullReaderWithMaybe<Settings>(path);
      // Of three paths the broken and missing ones are skipped, leaving one item.
      Assert.Single(reader.DeserializeItems(new[] { path, Path.Combine(folder, "broken.xml"), Path.Combine(folder, "none.xml") }));

      string elsewhere = Path.Combine(folder, "other", "item.xml");
      // The "other" folder does not exist; serializing creates it.
      reader.SerializeItem(new Settings { Name = "elsewhere" }, elsewhere);
      Assert.Equal("elsewhere", reader.DeserializeItem(elsewhere).Value.Name);
      // A directory path as the file makes the save throw.
      Assert.Throws<UnauthorizedAccessException>(() => new XmlFileRepositoryWithMaybe<Settings>(folder, reader).Save(new Settings()));

      // Even with a null key the repository's own file is removed.
      repository.Delete(null);
      Assert.False(File.Exists(path));

      var empty = new EmptyRepository<Settings>();
      empty.Save(new Settings());
      Assert.Empty(empty.Load());
      Assert.False(empty.Load("x").HasValue);
    }

    [Fact]
    public void MaybeRunsItsActionsOnlyForItsCase()
    {
      int some = 0, none = 0;
      Maybe<string>.Some("v").Do(v => some++);
      Maybe<string>.Some("v").WhenNoneDo(() => none++);
      // Some(null) counts as none for WhenNoneDo.
      Maybe<string>.Some(null).WhenNoneDo(() => none++);
      Maybe<string>.None().Do(v => some++);

      Assert.Equal(1, some);
      Assert.Equal(1, none);
      Assert.Equal("v", Maybe<string>.Some("v").Value);
      // Reading Value of None gives null rather than throwing.
      Assert.Null(Maybe<string>.None().Value);
      // Maybe enumerates as zero or one item.
      Assert.Equal(new[] { "v" }, Maybe<string>.Some("v").ToArray());
    }

    [Fact]
    public void PartialReaderReadsAndReplacesOneElementOnly()
    {
      Directory.CreateDirectory(folder);
      string path = Path.Combine(folder, "large.xml");
      // Two Settings elements: only the first is read and replaced.
      File.WriteAllText(path, "<?xml version=\"1.0\"?><Root><Other a=\"1\">keep</Other><Settings><Name>old</Name></Settings><Tail /><Settings><Name>second</Name></Settings></Root>");
      var reader = new XmlPartialReader<Settings>("Settings");

      Assert.Equal("old", reader.DeserializeItem(path).Value.Name);

      reader.SerializeItem(new Settings { Name = "new" }, path);

      Assert.Equal("new", reader.DeserializeItem(path).Value.Name);
      string text = File.ReadAllText(path);
      Assert.Contains("<Other a=\"1\">keep</Other>", text);
      // Neighbouring elements and the second Settings stay byte for byte.
      Assert.Contains("<Tail /><Settings><Name>second</Name></Settings>", text);
      // No temporary or backup file is left behind.
      Assert.Single(Directory.GetFiles(folder));
      Assert.False(new XmlPartialReader<Settings>("Missing").DeserializeItem(path).HasValue);
      // For an existing path the name returned is path + ".xml".
      Assert.Equal(path + ".xml", reader.GetNonExistingFile(path));

      File.WriteAllText(path, "<Root><Settings><Name>old</Name></Settings>");
      // Malformed XML makes the write throw before the file is touched.
      Assert.Throws<XmlException>(() => reader.SerializeItem(new Settings { Name = "new" }, path));
      Assert.Equal("<Root><Settings><Name>old</Name></Settings>", File.ReadAllText(path));
      Assert.Single(Directory.GetFiles(folder));
    }
  }
}
