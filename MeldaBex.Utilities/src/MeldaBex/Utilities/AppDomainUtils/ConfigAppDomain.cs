/*
 * Keeps process-wide string settings as named data slots on the current AppDomain, so any code
 * loaded into the same domain can share them without passing them around. SetValue and GetValue
 * are the only methods that touch the AppDomain; every other getter and setter wraps them with a
 * fixed key. InitAppDomain is meant to run first to store language, help URL and product values
 * and to clear the active function. A getter for a key that was never set returns its default,
 * which is usually an empty string.
 */
using System;
using Ac.Gui.Forms;
using MeldaBex.DebugUtilities;
using Ac.Gui.Controls;
using Ac.Products;

namespace MeldaBex.Utilities.AppDomainUtils
{
  public class ConfigAppDomain
  {    
    /// <summary>
    /// Reads the LibraryPathFull key, which is a different slot from the LibraryPath key used by
    /// SetComponentLibaryPath and GetComponentLibaryPath.
    /// </summary>
    public static string GetComponentLibaryPathToMetricOrImperial()
    {
      return ConfigAppDomain.GetValue("PelreLiaRevitBidExtentions3I.LibraryPathFull", "").ToString();
    }

    public static void SetComponentLibaryPath(string path)
    {
      try
      {
        ConfigAppDomain.SetValue("PelreLiaRevitBidExtentions3I.LibraryPath", path);
      }
      catch { }
    }
    
    public static string GetComponentLibaryPath()
    {
      return ConfigAppDomain.GetValue("PelreLiaRevitBidExtentions3I.LibraryPath", "").ToString();
    }

    public static void SetComponentLibaryPathDomain(string path)
    {
      try
      {
        ConfigAppDomain.SetValue("MeldaBex.Domain.LibraryPath", path);
      }
      catch { }
    }

    public static string GetComponentLibaryPathDomain()
    {
      try
      {
        return ConfigAppDomain.GetValue("MeldaBex.Domain.LibraryPath", "").ToString();
      }
      catch { }
      return "";
    }

    public static string GetComponentDataFolderPathDomain()
    {
      try
      {
        return ConfigAppDomain.GetValue("Ac.Domain.DataFolderPath", "").ToString();
      }
      catch { }
      return "";
    }

    /// <summary>
    /// AppDomain.SetData overwrites any earlier value under the same name, and any exception here
    /// is swallowed. Storing null makes the slot read as unset, so GetValue then returns its
    /// default.
    /// </summary>
    public static void SetValue(string code, string value)
    {
      try
      {
        AppDomain.CurrentDomain.SetData(code, value);
      }
      catch { }
    }

    /// <summary>
    /// For example, a slot holding "de" returns "de", while a slot that was never set, or was set
    /// to null, returns defaulValue. A failed read also returns defaulValue rather than throwing.
    /// </summary>
    public static string GetValue(string code, string defaulValue)
    {
      try
      {
        object data = AppDomain.CurrentDomain.GetData(code);
        if (data != null)
        {
          return data.ToString();
        }
        return defaulValue;
      }
      catch { }
      return defaulValue;
    }

    /// <summary>
    /// The four values are stored before HideCancelButton runs. If that call throws, those values
    /// stay set but ActiveFunction is not cleared, and the exception is only logged.
    /// </summary>
    public static void InitAppDomain(
        string LocalizationLanguage
      , string ApplicationData_Product3I
      , string ApplicationData_SubProduct3I
      , string HelpURL)
    {
      try
      {        
        ConfigAppDomain.SetValue("PelreLiaRevitBidExtentions3I.LocalizationLanguage", LocalizationLanguage);
        ConfigAppDomain.SetValue("PelreLiaRevitBidExtentions3I.HelpURL", HelpURL);
        ConfigAppDomain.SetValue("ApplicationData_Product3I", ApplicationData_Product3I);
        ConfigAppDomain.SetValue("ApplicationData_SubProduct3I", ApplicationData_SubProduct3I);

        Progress.HideCancelButton();
        ConfigAppDomain.SetValue("PelreLiaRevitBidExtentions3I.ActiveFunction", "");
      }
      catch (Exception ex)
      {
        DebugUtils.WriteLine(" InitAppDomain ", ex);
      }
    }

    /// <summary>
    /// The base overload catches its own exceptions, so the display name is still stored even when
    /// initialisation partly fails.
    /// </summary>
    public static void InitAppDomain(
        string LocalizationLanguage
      , string ApplicationData_Product3I
      , string ApplicationData_SubProduct3I
      , string HelpURL
      , string ComponentDisplayName)
    {
      ConfigAppDomain.InitAppDomain(LocalizationLanguage, ApplicationData_Product3I, ApplicationData_SubProduct3I, HelpURL);
      ConfigAppDomain.SetComponentDisplayName(ComponentDisplayName);
    }
    
    public static void SetComponentDisplayName(string ComponentDisplayName)
    {
      ConfigAppDomain.SetValue("PelreLiaRevitBidExtentions3I.ComponentDisplayName", ComponentDisplayName);
    }

    public static void SetComponentName(string componentName)
    {
      ConfigAppDomain.SetValue("PelreLiaRevitBidExtentions3I.ComponentName", componentName);
    }

    public static string GetComponentDisplayName()
    {
      return ConfigAppDomain.GetValue("PelreLiaRevitBidExtentions3I.ComponentDisplayName", "").ToString();
    }

    public static void SetActiveFunction(string value)
    {
      ConfigAppDomain.SetValue("PelreLiaRevitBidExtentions3I.ActiveFunction", value);
    }

    public static string GetActiveFunction()
    {
      return ConfigAppDomain.GetValue("PelreLiaRevitBidExtentions3I.ActiveFunction", "").ToString();
    }

    /// <summary>
    /// This getter alone falls back to "tools4revit" instead of an empty string when the key is
    /// unset.
    /// </summary>
    public static string GetComponentName()
    {
      return ConfigAppDomain.GetValue("PelreLiaRevitBidExtentions3I.ComponentName", "tools4revit").ToString();
    }

    public static void SetDisplayVersion(string displayVersion)
    {
      ConfigAppDomain.SetValue("PelreLiaRevitBidExtentions3I.DisplayVersion", displayVersion);
    }

    public static string GetDisplayVersion()
    {
      return ConfigAppDomain.GetValue("PelreLiaRevitBidExtentions3I.DisplayVersion", "").ToString();
    }

    public static void SetComponentProgramDataForlder(string programDataForlder)
    {
      ConfigAppDomain.SetValue("PelreLiaRevitBidExtentions3I.ProgramDataForlder", programDataForlder);
    }

    public static string GetComponentProgramDataForlder()
    {
      return ConfigAppDomain.GetValue("PelreLiaRevitBidExtentions3I.ProgramDataForlder", "").ToString();
    }

    public static void ShowHelp()
    {
      try
      {
        // With no URL stored, this returns an empty string, which passes the null check. Any
        // exception from opening the link is logged rather than thrown.
        string helpUrl = ConfigAppDomain.GetHelpUrl("");
        if (helpUrl != null)
        {
          HttpLinkLauncher.OpenLink(helpUrl);
        }
      }
      catch (Exception exception)
      {
        DebugUtils.WriteLine(" ShowHelp()  ", exception);
      }
    }

    public static string GetHelpUrl(string defaultValue = "")
    {
      return ConfigAppDomain.GetValue("PelreLiaRevitBidExtentions3I.HelpURL", defaultValue);
    }

    public static void SetComponentLibraryUnitType(string unitType)
    {
      try
      {
        ConfigAppDomain.SetValue("Ac.RevitTRME.Extentions.LibraryUnitType", unitType);
      }
      catch { }
    }

    public static string GetComponentLibraryUnitType()
    {
      try
      {
        return ConfigAppDomain.GetValue("Ac.RevitTRME.Extentions.LibraryUnitType", "");
      }
      catch { }
      return "";
    }

    /// <summary>
    /// Looks up the component's "AppGuid" parameter and appends "HelpUrl" to its value to form the
    /// key, so a value "X" reads key "XHelpUrl". It returns an empty string for a null component, a
    /// missing or blank parameter, or an unset or blank URL.
    /// </summary>
    public static string GetHelpAdress(Component component)
    {
      try
      {
        Parameter parameter = component.Parameters.Find((Parameter x) => x.Key == "AppGuid");
        if (parameter != null && !string.IsNullOrWhiteSpace(parameter.Value))
        {
          string value = ConfigAppDomain.GetValue(parameter.Value + "HelpUrl", "");
          if (!string.IsNullOrWhiteSpace(value))
          {
            return value;
          }
        }
      }
      catch { }
      return string.Empty;
    }

    /// <summary>
    /// This is a mutable public field, and the language methods read it on each call. Reassigning
    /// it therefore redirects later reads and writes to a different slot.
    /// </summary>
    public static string DesiredLanguageDomainKey = "SmartDockDesiredLanguage";

    public static string SmartDockVendorDomainKey = "SmartDockVendorDomainValue";

    public static void SetDesiredLanguage(string twoLetterIsoLanguage)
    {
      // A null or blank argument is stored as "en", so the slot never holds an empty language.
      if (string.IsNullOrWhiteSpace(twoLetterIsoLanguage))
      {
        twoLetterIsoLanguage = "en";
      }
      ConfigAppDomain.SetValue(ConfigAppDomain.DesiredLanguageDomainKey, twoLetterIsoLanguage);
    }

    public static string GetDesiredLanguage(string defaultValue)
    {
      return ConfigAppDomain.GetValue(ConfigAppDomain.DesiredLanguageDomainKey, defaultValue);
    }

    public static string GetDockVendorDomainValue(string defaultValue)
    {
      return ConfigAppDomain.GetValue(ConfigAppDomain.SmartDockVendorDomainKey, defaultValue);
    }
  }
}
