namespace MeldaBex.Utilities.Properties
{
  /// <summary>
  /// The default folder names under the roaming application data folder.
  /// </summary>
  internal class Resources
  {
    private static global::System.Resources.ResourceManager resourceMan;

    internal static global::System.Resources.ResourceManager ResourceManager
    {
      get
      {
        if (resourceMan == null)
        {
          resourceMan = new global::System.Resources.ResourceManager("MeldaBex.Utilities.Properties.Resources", typeof(Resources).Assembly);
        }
        return resourceMan;
      }
    }

    internal static string ApplicationData_Product3I => ResourceManager.GetString("ApplicationData_Product3I");

    internal static string ApplicationData_SubProduct3I => ResourceManager.GetString("ApplicationData_SubProduct3I");
  }
}
