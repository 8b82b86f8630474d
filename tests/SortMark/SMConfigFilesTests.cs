using System;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using MeldaBex.Revit.Extentions.Common.Controls.SortMark.Config;
using MeldaBex.Revit.Extentions.Common.Controls.SortMark.MultiConfig;
using Xunit;
using static MeldaBex.Tests.SortMark.SortMarkModel;

namespace MeldaBex.Tests.SortMark
{
  public class SMConfigFilesTests
  {
    /// <summary>
    /// Static: the model is opened once for the whole class.
    /// </summary>
    private static readonly Category Columns = Open().Settings.Categories[BuiltInCategory.OST_StructuralColumns];

    private static string NewFolder() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "sortmark-" + Guid.NewGuid())).FullName;

    /// <summary>
    /// The file is name + ".xml"; a new GUID is made unless one is given.
    /// </summary>
    private static SMConfig Saved(string folder, string name, string parameterName, string guid = null)
    {
      var config = new SMConfig(Columns, parameterName) { ConfigurationName = name, ConfigurationGUID = guid ?? Guid.NewGuid().ToString() };
      Directory.CreateDirectory(folder);
      config.Save(Path.Combine(folder, name + ".xml"));
      return config;
    }

    [Fact]
    public void SeedsTheUserFolderOncePerConfiguration()
    {
      string source = NewFolder(), destination = NewFolder();
      // Shipped files live under Configurations/Common/<category>; the same layout is copied.
      string shipped = Path.Combine(source, "Configurations", "Common", "OST_StructuralColumns");
      string copied = Path.Combine(destination, "Configurations", "Common", "OST_StructuralColumns");
      Saved(shipped, "Beams", "SortMark");
      var loader = new SMConfigFilesPreloader(source, destination);

      loader.LoadNeededFilesToDestination(BuiltInCategory.OST_StructuralColumns, true);
      Assert.True(File.Exists(Path.Combine(copied, "Beams.xml")));

      File.Delete(Path.Combine(copied, "Beams.xml"));     // the user deleted it: it does not come back
      Saved(shipped, "Columns", "SortMark");              // a new shipped one does
      loader.LoadNeededFilesToDestination(BuiltInCategory.OST_StructuralColumns, true);

      Assert.False(File.Exists(Path.Combine(copied, "Beams.xml")));
      Assert.True(File.Exists(Path.Combine(copied, "Columns.xml")));
    }

    [Fact]
    public void ListsSavesRenamesDeletesAndKeepsTheDefault()
    {
      string folder = NewFolder(), files = Path.Combine(folder, "OST_StructuralColumns");
      Saved(files, "b", "SortMark");
      SMConfig a = Saved(files, "a", "SortMark");
      Saved(files, "c", "Other");                          // writes another parameter: left out
      var d = new SMConfig(Columns, "") { ConfigurationName = "d", ConfigurationParameter = null };
      d.Save(Path.Combine(files, "d.xml"));               // no parameter saved, no GUID: listed
      var walls = new SMConfig(Columns, "SortMark") { ConfigurationName = "w", CategoryId = (int)BuiltInCategory.OST_Walls };
      walls.Save(Path.Combine(files, "w.xml"));           // another category: left out

      // Reads folder/<category>, keeping only files for this category and parameter.
      var repository = new SMConfigRepository(folder, Columns, "SortMark", false);
      // The placeholder leads, then names in order, though "b" was saved before "a".
      Assert.Equal(new[] { "<Please select a configuration>", "a", "b", "d" }, repository.Configurations.Select(x => x.Item.ConfigurationName));
      // The placeholder carries GUID "-1" and has no file.
      Assert.Equal("-1", repository.Configurations.First().Item.ConfigurationGUID);
      Assert.Equal(a.ConfigurationGUID, repository.GetDefaultConfig().Item.ConfigurationGUID);   // no default yet: the first
      Assert.Equal(3, repository.GetDefaultConfig().Item.ElementsFilter.Count);
      // A config saved without a parameter takes the repository's parameter.
      Assert.Equal("SortMark", repository.Configurations.Single(x => x.Item.ConfigurationName == "d").Item.ConfigurationParameter.InternalName);

      var item = (Func<string, Revit.Extentions.Common.ConfigurationFiles.DeserializedObjectFromFile<SMConfig>>)
        (name => repository.Configurations.Single(x => x.Item.ConfigurationName == name));
      item("a").Item.DescendingSort = true;
      repository.Save(item("a"));
      // "e" copies "a" after its DescendingSort was saved, but gets a new GUID.
      var e = repository.New(item("a"), "e");
      repository.Rename(item("b"), "f");
      repository.Delete(item("d"));
      repository.SetDefaultConfig(item("f"));
      repository.Save(repository.Configurations.First());     // the placeholder has no file: nothing written

      // Reopening reads only from disk, so every change, the default included, must have been
      // written.
      var reopened = new SMConfigRepository(folder, Columns, "SortMark", false);
      Assert.Equal(new[] { "<Please select a configuration>", "a", "e", "f" }, reopened.Configurations.Select(x => x.Item.ConfigurationName));
      Assert.Equal("f", reopened.GetDefaultConfig().Item.ConfigurationName);
      Assert.True(reopened.Configurations.Single(x => x.Item.ConfigurationName == "e").Item.DescendingSort);
      Assert.NotEqual(a.ConfigurationGUID, e.Item.ConfigurationGUID);
      Assert.False(File.Exists(Path.Combine(files, "b.xml")));
    }

    /// <summary>'/' cannot be in a file name: it is written as '_', and the renamed item then deletes its new file.</summary>
    [Fact]
    public void ANameAFileCannotHaveIsWrittenFixedAndTheRenamedItemDeletesItsNewFile()
    {
      string folder = NewFolder(), files = Path.Combine(folder, "OST_StructuralColumns");
      Saved(files, "b", "SortMark");
      var repository = new SMConfigRepository(folder, Columns, "SortMark", false);
      var b = repository.Configurations.Single(x => x.Item.ConfigurationName == "b");

      // The name keeps '/', while the file is written as "b 1_2.xml".
      repository.Rename(b, "b 1/2");
      var copy = repository.New(b, "c 1/2");
      Assert.True(File.Exists(Path.Combine(files, "b 1_2.xml")));
      Assert.Equal("c 1/2", copy.Item.ConfigurationName);
      Assert.True(File.Exists(Path.Combine(files, "c 1_2.xml")));

      // The renamed item deletes its new file; b.xml was already gone after the rename.
      repository.Delete(b);
      Assert.False(File.Exists(Path.Combine(files, "b 1_2.xml")));
      Assert.False(File.Exists(Path.Combine(files, "b.xml")));
    }
  }
}
