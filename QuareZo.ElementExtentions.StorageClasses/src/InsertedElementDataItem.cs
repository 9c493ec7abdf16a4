using Autodesk.Revit.DB;

namespace QuareZo.ElementExtentions.StorageClasses
{
    /// <summary>
    /// An inserted element and the element that it belongs to.
    /// </summary>
    public class InsertedElementDataItem
    {
        public Element RelatedElement;

        public Element InsertedElement;
    }
}
