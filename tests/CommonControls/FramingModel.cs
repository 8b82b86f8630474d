using System.IO;
using Autodesk.Revit.DB;

namespace MeldaBex.Tests.CommonControls
{
  /// <summary>
  /// A wooden rafter (12, hosted by wall 20, with a solid) and an empty steel beam (16) of another family,
  /// with a roof (30) and a connection (40); display lengths in millimetres.
  /// </summary>
  internal static class FramingModel
  {
    /// <summary>
    /// Length 10 is in internal units and reads as 3048 mm. The rafter, its type and the family all
    /// carry "Code" twice, once shared and once not, so the shared flag picks one. The steel beam's
    /// Mark exists but is empty. Its family has no Material. The six faces form a unit cube, which
    /// gives the rafter a non-zero volume. The wall carries no parameters.
    /// </summary>
    private const string Xml =
      "<Model><Categories><Category builtIn='OST_StructuralFraming' name='Structural Framing' /><Category builtIn='OST_Walls' name='Walls' />" +
      "<Category builtIn='OST_Roofs' name='Roofs' /><Category builtIn='OST_StructConnections' name='Structural Connections' /></Categories>" +
      "<Element id='20' class='Wall' category='OST_Walls' name='Wall' />" +
      "<Element id='30' class='Element' category='OST_Roofs' name='Roof' />" +
      "<Element id='40' class='FamilyInstance' category='OST_StructConnections' name='Plate' />" +
      "<Element id='10' class='Family' name='Timber Rafter'><Parameter name='Material' builtIn='STRUCTURAL_MATERIAL_TYPE' storage='String'>Wood</Parameter></Element>" +
      "<Element id='11' class='FamilySymbol' category='OST_StructuralFraming' name='50x200' family='10'>" +
      "<Parameter name='Mark' builtIn='ALL_MODEL_MARK' storage='String'>T-50</Parameter>" +
      "<Parameter name='Code' storage='String' shared='true'>TS</Parameter><Parameter name='Code' storage='String'>TP</Parameter></Element>" +
      "<Element id='12' class='FamilyInstance' category='OST_StructuralFraming' name='50x200' type='11' host='20' structuralMaterial='Wood'>" +
      "<Parameter name='Mark' builtIn='ALL_MODEL_MARK' storage='String'>B-01</Parameter>" +
      "<Parameter name='Length' storage='Double' unitType='UT_Length'>10</Parameter>" +
      "<Parameter name='Count' storage='Integer'>4</Parameter>" +
      "<Parameter name='Load Bearing' storage='Integer' parameterType='YesNo'>1</Parameter>" +
      "<Parameter name='Code' storage='String' shared='true'>S1</Parameter><Parameter name='Code' storage='String'>P1</Parameter>" +
      "<Parameter name='Host Id' builtIn='HOST_ID_PARAM' storage='ElementId' readOnly='true'>20</Parameter>" +
      "<Solid><Face>0 0 0; 0 1 0; 1 1 0; 1 0 0</Face><Face>0 0 1; 1 0 1; 1 1 1; 0 1 1</Face><Face>0 0 0; 1 0 0; 1 0 1; 0 0 1</Face>" +
      "<Face>0 1 0; 0 1 1; 1 1 1; 1 1 0</Face><Face>0 0 0; 0 0 1; 0 1 1; 0 1 0</Face><Face>1 0 0; 1 1 0; 1 1 1; 1 0 1</Face></Solid></Element>" +
      "<Element id='14' class='Family' name='Steel Beam' />" +
      "<Element id='15' class='FamilySymbol' category='OST_StructuralFraming' name='IPE 200' family='14' />" +
      "<Element id='16' class='FamilyInstance' category='OST_StructuralFraming' name='IPE 200' type='15' structuralMaterial='Steel'>" +
      "<Parameter name='Mark' builtIn='ALL_MODEL_MARK' storage='String' />" +
      "<Parameter name='Load Bearing' storage='Integer' parameterType='YesNo'>0</Parameter></Element>" +
      "</Model>";

    public static Document Open()
    {
      // Each call writes its own file name, so tests that run in parallel never share or overwrite
      // a file.
      string file = Path.Combine(Path.GetTempPath(), "framing-" + System.Guid.NewGuid().ToString("N") + ".xml");
      File.WriteAllText(file, Xml);
      try
      {
        return new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(file);
      }
      finally
      {
        // The file is deleted whether opening succeeds or throws.
        File.Delete(file);
      }
    }

    /// <summary>
    /// These ids are fixed by the element ids in the XML above.
    /// </summary>
    public static Element Rafter(this Document doc) => doc.GetElement(new ElementId(12));
    public static Element SteelBeam(this Document doc) => doc.GetElement(new ElementId(16));
    public static Element Wall(this Document doc) => doc.GetElement(new ElementId(20));
  }
}
