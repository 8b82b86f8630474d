using System;
using System.IO;
using MeldaBex.CommonControls.UI.RepositoriesUI.RepositoryPath.ModelView;
using Xunit;

namespace MeldaBex.Tests.CommonControls
{
  public class ConfigurePathsViewModelTests : IDisposable
  {
    /// <summary>
    /// Each test instance gets its own folder, so tests never share a config file; Dispose deletes
    /// the folder with its contents.
    /// </summary>
    private readonly string folder = Path.Combine(Path.GetTempPath(), "cpvm-" + Guid.NewGuid().ToString("N"));

    public void Dispose()
    {
      if (Directory.Exists(folder))
      {
        Directory.Delete(folder, true);
      }
    }

    [Fact]
    public void DefaultsOnFirstLoadThenSavedChoiceIsLoadedAgain()
    {
      string configPath = Path.Combine(folder, "paths.xml");
      var viewModel = new ConfigurePathsViewModel(configPath, "/personal");
      viewModel.ViewLoaded();

      Assert.True(File.Exists(configPath));
      Assert.Equal("/personal", viewModel.Config.PersonalPath);
      Assert.True(viewModel.Config.Personal);
      Assert.Equal("", viewModel.Config.SharedPath3);

      bool? closedWith = null;
      viewModel.Close += result => closedWith = result;
      viewModel.Config.Personal = false;
      viewModel.Config.Shared3 = true;
      viewModel.Config.SharedPath3 = "/company/three";
      viewModel.SaveCommand.Execute(null);
      Assert.Equal(true, closedWith);

      // A different default personal path here shows that the saved path is loaded, not the
      // constructor argument.
      var reloaded = new ConfigurePathsViewModel(configPath, "/other");
      reloaded.ViewLoaded();
      Assert.Equal("/personal", reloaded.Config.PersonalPath);
      Assert.False(reloaded.Config.Personal);
      Assert.True(reloaded.Config.Shared3);
      Assert.Equal("/company/three", reloaded.Config.SharedPath3);
    }

    [Fact]
    public void BlankPersonalPathFallsBackToTheToolFolder()
    {
      var viewModel = new ConfigurePathsViewModel(Path.Combine(folder, "paths.xml"), "  ");
      viewModel.ViewLoaded();

      // Other tests may change the product folder names in the AppDomain meanwhile; the
      // roaming application data folder stays.
      Assert.StartsWith(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), viewModel.Config.PersonalPath);
      // The fallback lies below the application data folder and is never that folder itself.
      Assert.NotEqual(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), viewModel.Config.PersonalPath);
    }
  }
}
