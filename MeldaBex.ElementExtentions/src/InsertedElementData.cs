/*
 * Keeps a list pairing a related Revit element with an element inserted for it, and removes pairs
 * by the inserted element's UniqueId.
 */
using System.Collections.Generic;

using Autodesk.Revit.DB;


namespace MeldaBex.ElementExtentions.StorageClasses
{
    public class InsertedElementData
    {
        /// <summary>
        /// The field is public, so it can be set to null; AddItem and Delete both check for that.
        /// </summary>
        public List<InsertedElementDataItem> Items;

        public InsertedElementData()
        {
            Items = new List<InsertedElementDataItem>();
        }

        /// <summary>
        /// Builds the pair and hands it to the list overload, which does not check for duplicates.
        /// </summary>
        public InsertedElementDataItem AddItem(Element RelatedElement, Element InsertedElement)
        {
            InsertedElementDataItem item = new InsertedElementDataItem();
            item.RelatedElement = RelatedElement;
            item.InsertedElement = InsertedElement;
            AddItem(item);

            return item;
        }

        public void AddItem(InsertedElementDataItem item)
        {
            if (Items == null)
            {
                Items = new List<InsertedElementDataItem>();

            }
            Items.Add(item);
        }

        public void Delete(Element Inserted)
        {
            if (Items != null)
            {
                foreach (InsertedElementDataItem insertedItem in Items)
                {
                    if (insertedItem.InsertedElement.UniqueId == Inserted.UniqueId)
                    {
                        // Returning right after Remove stops the foreach before it reads the
                        // changed list, so only the first match is removed.
                        Items.Remove(insertedItem);
                        return;
                    }
                }
            }
        }
    }
}
