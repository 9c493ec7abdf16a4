using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace QuareZo.ElementUtils
{
    public static class SelectionUtils
    {
        public static void ClearSelection(UIDocument uiDoc)
        {
            uiDoc.Selection.SetElementIds(new List<ElementId>());
        }

        /// <summary>
        /// Selects the elements, added to the current selection or in its place.
        /// </summary>
        public static void SelectElements(UIDocument uiDoc, IEnumerable<Element> elements, bool addToSelection)
        {
            List<ElementId> ids = addToSelection ? uiDoc.Selection.GetElementIds().ToList() : new List<ElementId>();
            ids.AddRange(elements.Select(e => e.Id));
            uiDoc.Selection.SetElementIds(ids);
        }

        public static List<Element> GetElementsFromSelection(UIDocument uiDoc)
        {
            return uiDoc.Selection.GetElementIds()
                .Select(id => uiDoc.Document.GetElement(id))
                .Where(e => e != null)
                .ToList();
        }

        /// <summary>
        /// Asks the user to pick one element that the filter allows. A cancelled pick gives null
        /// when returnNullOnCancel is set, and otherwise throws as Revit does.
        /// </summary>
        public static Element PromptUserToSelectInModel(UIApplication uiApp, ObjectType objectType, ISelectionFilter filter, string prompt, bool returnNullOnCancel)
        {
            try
            {
                Reference reference = uiApp.ActiveUIDocument.Selection.PickObject(objectType, filter, prompt);
                return uiApp.ActiveUIDocument.Document.GetElement(reference);
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException) when (returnNullOnCancel)
            {
                return null;
            }
        }
    }
}

namespace QuareZo.ElementUtils.SelectionFilter
{
    public class FamilyInstanceFilter : ISelectionFilter
    {
        public bool AllowElement(Element elem)
        {
            return elem is FamilyInstance;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }
}
