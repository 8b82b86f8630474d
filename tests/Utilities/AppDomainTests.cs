using System;
using System.IO;
using Ac.Products;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.UI;
using MeldaBex.Utilities.AppDomainUtils;
using Xunit;

namespace MeldaBex.Tests.Utilities
{
  public class Paths
  {
    public string Name { get; set; }
  }

  [CollectionDefinition("AppDomain settings", DisableParallelization = true)]
  public class AppDomainSettings { }

  [Collection("AppDomain settings")]
  public class ApplicationDataTests : IDisposable
  {
    private readonly string product = "MeldaBexTest" + Guid.NewGuid().ToString("N");
    private readonly string roaming = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

    public ApplicationDataTests()
    {
      ConfigAppDomain.InitAppDomain("en", product, "Sub", "");
    }

    public void Dispose()
    {
      string folder = Path.Combine(roaming, product);
      if (Directory.Exists(folder)) Directory.Delete(folder, true);
      ConfigAppDomain.SetValue("ApplicationData_Product3I", null);
      ConfigAppDomain.SetValue("ApplicationData_SubProduct3I", null);
    }

    private static string Norm(string path) => Path.GetFullPath(path.Replace('\\', '/'));

    [Fact]
    public void PerUserPathsFollowTheAppDomainFoldersAndTheResourceDefaults()
    {
      string file = ApplicationData.GetFileName("cfg\\a.xml", false);
      Assert.Equal(Norm(Path.Combine(roaming, product, "Sub", "cfg", "a.xml")), Norm(file));
      Assert.True(Directory.Exists(Path.GetDirectoryName(Norm(file))));
      string inFolder = Norm(ApplicationData.GetFileNameInFolder("a.xml", Path.Combine(roaming, product, "Own"), ApplicationData.FileExistsAction.None));
      File.WriteAllText(inFolder, "x");
      Assert.Equal(Path.Combine(roaming, product, "Own", "a.xml"), inFolder);
      Assert.Equal(Path.Combine(roaming, product, "Sub"), ApplicationData.GetApplicationDataAndToolFolder());
      Assert.Equal(Path.Combine(roaming, product, "Tool"), ApplicationData.GetApplicationDataAndToolFolder("Tool"));

      ConfigAppDomain.SetValue("ApplicationData_Product3I", null);
      ConfigAppDomain.SetValue("ApplicationData_SubProduct3I", null);
      Assert.Equal(Path.Combine(roaming, "MeldaBex", "Tools"), ApplicationData.GetApplicationDataAndToolFolder());
    }

    [Fact]
    public void ExistingFilesAreHandledByTheirAction()
    {
      string file = Norm(ApplicationData.GetFileName("a.xml", ApplicationData.FileExistsAction.None));
      File.WriteAllText(file, "x");

      Assert.Equal(file, Norm(ApplicationData.GetFileName("a.xml", ApplicationData.FileExistsAction.None)));
      Assert.True(File.Exists(file));
      Assert.Equal(Path.Combine(Path.GetDirectoryName(file), "a1.xml"), Norm(ApplicationData.GetFileName("a.xml", ApplicationData.FileExistsAction.AddIndex)));
      Assert.Equal(file, Norm(ApplicationData.GetFileName("a.xml", ApplicationData.FileExistsAction.DeleteOrAddIndex)));
      Assert.False(File.Exists(file));
      File.WriteAllText(file, "x");
      Assert.Equal(file, Norm(ApplicationData.GetFileName("a.xml", true)));
      Assert.False(File.Exists(file));
    }

    [Fact]
    public void SerializedObjectsRoundTripRenameAndCopy()
    {
      ApplicationData.SerializeXml(new Paths { Name = "one" }, "p.xml");
      Assert.Equal("one", ((Paths)ApplicationData.DeserializeXml(typeof(Paths), "p.xml")).Name);
      Assert.Null(ApplicationData.DeserializeXml(typeof(Paths), "missing.xml"));
      Assert.Null(ApplicationData.DeserializeXmlFromPath(typeof(int), Norm(ApplicationData.GetFileName("p.xml", false)), true));

      ApplicationData.RenameFile("p.xml", "q.xml");
      Assert.Null(ApplicationData.DeserializeXml(typeof(Paths), "p.xml"));
      Assert.Equal("one", ((Paths)ApplicationData.DeserializeXml(typeof(Paths), "q.xml")).Name);

      string copy = ApplicationData.CopyFile2IsolatedStorage(Norm(ApplicationData.GetFileName("q.xml", false)), "c.xml");
      Assert.True(File.Exists(Norm(copy)));
      Assert.Equal("", ApplicationData.CopyFile2IsolatedStorage(Path.Combine(roaming, product, "none.xml"), "d.xml"));
    }

    [Fact]
    public void WritePermissionIsProbedWithAFile()
    {
      Assert.True(ApplicationData.CheckWritePermissionsInApplicationDataFolder());
      Assert.True(ApplicationData.CheckWritePermissionsInApplicationDataFolder(Path.GetTempPath()));
    }

    [Fact]
    public void InitAppDomainPublishesValuesAndGettersFallBackToDefaults()
    {
      ConfigAppDomain.InitAppDomain("de", product, "Sub", "http://help.local/", "Shown");

      Assert.Equal("de", ConfigAppDomain.GetValue("PelreLiaRevitBidExtentions3I.LocalizationLanguage", "en"));
      Assert.Equal("http://help.local/", ConfigAppDomain.GetHelpUrl());
      Assert.Equal("Shown", ConfigAppDomain.GetComponentDisplayName());
      Assert.Equal(product, ApplicationData.GetToolNameFolder());
      Assert.Equal("fallback", ConfigAppDomain.GetValue("unset key " + product, "fallback"));
      ConfigAppDomain.SetDesiredLanguage(" ");
      Assert.Equal("en", ConfigAppDomain.GetDesiredLanguage("xx"));

      var component = new Component();
      Assert.Equal("", ConfigAppDomain.GetHelpAdress(component));
      component.Parameters.Add(new Parameter { Key = "AppGuid", Value = product });
      ConfigAppDomain.SetValue(product + "HelpUrl", "http://help.local/tool");
      Assert.Equal("http://help.local/tool", ConfigAppDomain.GetHelpAdress(component));
    }

    [Fact]
    public void LibraryPathsAreStoredUnderThePrefixAndRemovedWithTheirVariants()
    {
      var application = new UIControlledApplication(new ControlledApplication());
      application.ControlledApplication.SetLibraryPaths(new System.Collections.Generic.Dictionary<string, string> { { "Lib", "/old" }, { "T4R Lib", "/r" }, { "Other", "/o" } });

      ApplicationData.SetLibraryPaths(application, "Lib", "/new");
      var paths = application.ControlledApplication.GetLibraryPaths();
      Assert.Equal(2, paths.Count);
      Assert.Equal("/new", paths["T4B Lib"]);

      ApplicationData.SetLibraryPaths(application, "Lib", "/newer");
      Assert.Equal("/newer", application.ControlledApplication.GetLibraryPaths()["T4B Lib"]);

      ApplicationData.RemoveFromLibraryPath(application, "Lib");
      Assert.Equal(new[] { "Other" }, application.ControlledApplication.GetLibraryPaths().Keys);
    }
  }
}
