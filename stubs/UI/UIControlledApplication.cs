// Stand-in of the Revit API (Autodesk.Revit.UI): only the members the parts call.
using System.Collections.Generic;
using Autodesk.Revit.ApplicationServices;

namespace Autodesk.Revit.UI
{
  public class UIControlledApplication
  {
    public UIControlledApplication(ControlledApplication controlledApplication)
    {
      ControlledApplication = controlledApplication;
    }

    public ControlledApplication ControlledApplication { get; }
  }
}
