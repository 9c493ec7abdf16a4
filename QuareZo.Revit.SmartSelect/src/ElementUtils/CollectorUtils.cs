using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace QuareZo.ElementUtils
{
    public static class CollectorUtils
    {
        /// <summary>
        /// Every element of the class, or of a class derived from it, in the document.
        /// </summary>
        public static List<Element> GetElementsOfCategoryClass(Document doc, Type type)
        {
            return new FilteredElementCollector(doc).OfClass(type).ToElements().ToList();
        }
    }
}
