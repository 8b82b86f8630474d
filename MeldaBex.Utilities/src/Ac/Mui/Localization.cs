using System;
using System.Linq;
using System.Resources;

namespace Ac.Mui
{
  /// <summary>
  /// Localized strings from the parts' "MuiResource" resources in the current UI culture.
  /// </summary>
  public static class Localization
  {
    public static string GetString(string key)
    {
      return GetString(key, key);
    }

    public static string GetString(string key, string defaultText)
    {
      foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
      {
        foreach (string name in assembly.GetManifestResourceNames().Where(n => n.EndsWith("MuiResource.resources")))
        {
          try
          {
            string text = new ResourceManager(name.Substring(0, name.Length - ".resources".Length), assembly).GetString(key);
            if (text != null)
            {
              return text;
            }
          }
          catch (MissingManifestResourceException)
          {
          }
        }
      }
      return defaultText;
    }
  }
}
