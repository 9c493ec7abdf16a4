/*
 * Returns, for any Revit document, the element list that CollectorUtils.GetElementsOfCategoryClass
 * yields for a type fixed at construction.
 */
using Autodesk.Revit.DB;
using QuareZo.Common.ValueProviders.Interfaces;
using System.Collections.Generic;
using System;
using QuareZo.ElementUtils;

namespace QuareZo.BimCore.Services.ElementProviders
{
    public class ElementsProviderOfType : IValueProvider<Document, List<Element>>
    {
        private Type _type;

        public ElementsProviderOfType(Type type)
        {
            _type = type;
        }
        public List<Element> Provide(Document doc)
        {
            // Every call uses the same stored type; only the document passed in varies.
            return CollectorUtils.GetElementsOfCategoryClass(doc, _type);
        }
    }
}
