using System;
using System.IO;
using Autodesk.Revit.DB;

namespace MeldaBex.Tests.ElementUtils
{
  /// <summary>The README's example model (a level, a wall with a door, a room, a space in a zone), opened anew.</summary>
  internal static class Model
  {
    public static Document Open() =>
      new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Host", "model.xml"));
  }
}
