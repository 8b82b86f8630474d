using Autodesk.Revit.DB;
using MeldaBex.ElementExtentions.StorageClasses;
using MeldaBex.Tests.ElementUtils;
using Xunit;

namespace MeldaBex.Tests.ElementExtentions
{
  public class InsertedElementDataTests
  {
    [Fact]
    public void AddsItemsAndDeletesTheOneInsertedByTheElementsUniqueId()
    {
      // Ids 401, 502 and 600 are the wall, door and room of the shared test model.
      Document doc = Model.Open();
      Element wall = doc.GetElement(new ElementId(401)), door = doc.GetElement(new ElementId(502)), room = doc.GetElement(new ElementId(600));
      var data = new InsertedElementData();

      InsertedElementDataItem first = data.AddItem(wall, door);
      data.AddItem(wall, room);
      // The door comes from a second opened document, so it is a different Element object. Delete
      // matches it by UniqueId, not by reference.
      data.Delete(Model.Open().GetElement(new ElementId(502)));   // the same door, read again from the file

      Assert.Same(wall, first.RelatedElement);
      Assert.Same(door, first.InsertedElement);
      Assert.Equal(room, Assert.Single(data.Items).InsertedElement);

      data.Items = null;
      // When Items is null, AddItem starts a new list rather than throwing.
      data.AddItem(first);
      Assert.Same(first, Assert.Single(data.Items));
    }
  }
}
