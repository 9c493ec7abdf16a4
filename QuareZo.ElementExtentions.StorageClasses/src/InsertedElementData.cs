using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace QuareZo.ElementExtentions.StorageClasses
{
    /// <summary>
    /// Структура хранимых данных о выполненных вставках семейств.
    /// </summary>
    public class InsertedElementData
    {
        /// <summary>
        /// Элемент.
        /// </summary>
        public List<InsertedElementDataItem> Items;

        /// <summary>
        /// Конструктор.
        /// </summary>
        public InsertedElementData()
        {
            Items = new List<InsertedElementDataItem>();
        }

        /// <summary>
        /// Добавляет единицу данных о вставленном экземпляре.
        /// </summary>
        /// <param name="RelatedElement">К кому прикреплен.</param>
        /// <param name="InsertedElement">Что вставлено.</param>
        /// <returns>Добавленный элемент списка.</returns>
        public InsertedElementDataItem AddItem(Element RelatedElement, Element InsertedElement)
        {
            var item = new InsertedElementDataItem();
            item.RelatedElement = RelatedElement;
            item.InsertedElement = InsertedElement;
            AddItem(item);
            return item;
        }

        /// <summary>
        /// Добавляет в список готовый элемент.
        /// </summary>
        /// <param name="item">Существующий элемент.</param>
        public void AddItem(InsertedElementDataItem item)
        {
            // Items is a public field and may have been set to null, so it is recreated before
            // adding.
            if (Items == null)
            {
                Items = new List<InsertedElementDataItem>();
            }
            Items.Add(item);
        }

        /// <summary>
        /// Удаляет из списка запись об экземпляре, если находит его в списке.
        /// </summary>
        /// <param name="Inserted">Вставленный экземпляр.</param>
        public void Delete(Element Inserted)
        {
            if (Items != null)
            {
                foreach (var item in Items)
                {
                    // Matching is by UniqueId, not by reference, so a separately fetched Element
                    // for the same model element still matches.
                    if (item.InsertedElement.UniqueId == Inserted.UniqueId)
                    {
                        // Removing inside foreach works only because the loop returns at once;
                        // enumerating further after Remove would throw. Only the first match is
                        // removed, so duplicates stay in the list.
                        Items.Remove(item);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Every family instance that stands in the related rooms and spaces; with familyFilter only
        /// those of an inserted instance's family, with typeFilter only those of its type.
        /// </summary>
        public List<FamilyInstance> GetAllFamilyInstancesInSpatialElements(bool familyFilter, bool typeFilter)
        {
            Document document = Items.FirstOrDefault()?.InsertedElement?.Document;
            if (document == null)
            {
                return new List<FamilyInstance>();
            }
            var spatialIds = new HashSet<ElementId>(Items.Where(i => i.RelatedElement != null).Select(i => i.RelatedElement.Id));
            List<FamilyInstance> inserted = Items.Select(i => i.InsertedElement).OfType<FamilyInstance>().ToList();
            var familyIds = new HashSet<ElementId>(inserted.Select(i => i.Symbol.Family.Id));
            var typeIds = new HashSet<ElementId>(inserted.Select(i => i.GetTypeId()));

            return new FilteredElementCollector(document).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>()
                .Where(i => (i.Room != null && spatialIds.Contains(i.Room.Id)) || (i.Space != null && spatialIds.Contains(i.Space.Id)))
                .Where(i => !familyFilter || familyIds.Contains(i.Symbol.Family.Id))
                .Where(i => !typeFilter || typeIds.Contains(i.GetTypeId()))
                .ToList();
        }
    }
}
