using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace RevitHost
{
  /// <summary>
  /// Does Revit's part and no more:
  ///   RevitHost [--pick=id,...] &lt;manifest.addin&gt; &lt;model.xml&gt; [command [element id ...]]
  /// loads the add-in the manifest names and starts it, opens the model file, selects the given
  /// elements, queues the user's picks (--pick, in order), runs the command (a Command entry of the
  /// manifest, by its full or short class name), saves the model as &lt;model&gt;.out.xml beside the
  /// input, and shuts the add-in down.
  /// Exits with 0 when every step succeeded.
  /// </summary>
  public static class Program
  {
    public static int Main(string[] args)
    {
      string[] picks = args.Where(a => a.StartsWith("--pick=")).SelectMany(a => a.Substring(7).Split(',')).ToArray();
      args = args.Where(a => !a.StartsWith("--pick=")).ToArray();
      if (args.Length < 2)
      {
        Console.WriteLine("usage: RevitHost [--pick=id,...] <manifest.addin> <model.xml> [command [element id ...]]");
        return 2;
      }
      string manifest = Path.GetFullPath(args[0]);
      List<XElement> addIns = XDocument.Load(manifest).Root.Elements("AddIn").ToList();
      var uiControlled = new UIControlledApplication(new ControlledApplication());
      bool ok = true;

      XElement appEntry = addIns.First(a => (string)a.Attribute("Type") == "Application");
      var app = (IExternalApplication)Create(manifest, appEntry);
      ok &= Report("OnStartup", app.OnStartup(uiControlled));

      var uiApp = new UIApplication(new Application());
      string model = Path.GetFullPath(args[1]);
      UIDocument uiDoc = uiApp.OpenAndActivateDocument(model);
      Console.WriteLine("Opened: " + model);

      List<ElementId> ids = args.Skip(3).Select(a => new ElementId(int.Parse(a))).ToList();
      uiDoc.Selection.SetElementIds(ids);
      Console.WriteLine("Selected: " + string.Join(" ", ids));
      foreach (string pick in picks)
        uiDoc.Selection.Picks.Enqueue(new ElementId(int.Parse(pick)));

      if (args.Length > 2)
      {
        XElement cmdEntry = addIns.FirstOrDefault(a => (string)a.Attribute("Type") == "Command"
          && ((string)a.Element("FullClassName") == args[2] || ((string)a.Element("FullClassName")).EndsWith("." + args[2])));
        if (cmdEntry == null)
        {
          Console.WriteLine("Execute " + args[2] + ": no such command in the manifest");
          ok = false;
        }
        else
        {
          string message = "";
          Result result;
          try
          {
            var command = (IExternalCommand)Create(manifest, cmdEntry);
            result = command.Execute(new ExternalCommandData(uiApp), ref message, new ElementSet());
          }
          catch (Exception ex)
          {
            result = Result.Failed;
            message = ex.ToString();
          }
          ok &= Report("Execute " + (string)cmdEntry.Element("FullClassName"), result);
          Console.WriteLine("Message: " + message);
        }
      }

      string saved = Path.Combine(Path.GetDirectoryName(model), Path.GetFileNameWithoutExtension(model) + ".out.xml");
      uiDoc.Document.SaveAs(saved);
      Console.WriteLine("Saved: " + saved);

      ok &= Report("OnShutdown", app.OnShutdown(uiControlled));
      return ok ? 0 : 1;
    }

    /// <summary>An instance of the entry's class, from its assembly (a path relative to the manifest).</summary>
    private static object Create(string manifest, XElement entry)
    {
      string assembly = Path.Combine(Path.GetDirectoryName(manifest), (string)entry.Element("Assembly"));
      return Assembly.LoadFrom(assembly).CreateInstance((string)entry.Element("FullClassName"), false);
    }

    private static bool Report(string step, Result result)
    {
      Console.WriteLine(step + ": " + result);
      return result == Result.Succeeded;
    }
  }
}
