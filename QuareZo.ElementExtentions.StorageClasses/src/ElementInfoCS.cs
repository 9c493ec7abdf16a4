using Autodesk.Revit.DB;

namespace QuareZo.ElementExtentions
{
    public class ElementInfoCS
    {
        /// <summary>
        /// The room or space of an element: a room or space is its own; a family instance's is the
        /// one it stands in, the room before the space unless spaceFirst is set. Null for others.
        /// </summary>
        public static SpatialElement GetSpatialElement(Element element, bool spaceFirst)
        {
            if (element is SpatialElement spatialElement)
                return spatialElement;
            if (element is FamilyInstance instance)
                return spaceFirst ? (SpatialElement)instance.Space ?? instance.Room : (SpatialElement)instance.Room ?? instance.Space;
            return null;
        }
    }
}
