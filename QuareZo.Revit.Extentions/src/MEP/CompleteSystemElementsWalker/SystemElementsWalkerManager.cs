using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using QuareZo.ElementUtils;
using QuareZo.Revit.Extentions.Utilities;

namespace QuareZo.Revit.Extentions.MEP.CompleteSystemElementsWalker
{
    public class SystemElementsWalkerManager
    {
        public UIApplication uiApp;

        /// <summary>
        /// Starts from the selected elements, or from the one that the user picks when nothing is
        /// selected, and selects every element joined to them: all of them, only the system's ends,
        /// or all but its ends. A cancelled pick selects nothing.
        /// </summary>
        public void SelectSystem(bool ends, bool withoutEnds, string name)
        {
            UIDocument uiDoc = uiApp.ActiveUIDocument;
            List<Element> start = SelectionUtils.GetElementsFromSelection(uiDoc);
            if (start.Count == 0)
            {
                Element picked = SelectionUtils.PromptUserToSelectInModel(uiApp, ObjectType.Element, null, name, true);
                if (picked == null)
                    return;
                start.Add(picked);
            }

            IEnumerable<Element> system = GetSystemElements(start);
            if (ends)
                system = system.Where(ConnectorUtils.IsSystemEnd);
            else if (withoutEnds)
                system = system.Where(e => !ConnectorUtils.IsSystemEnd(e));
            SelectionUtils.SelectElements(uiDoc, system.ToList(), false);
        }

        /// <summary>
        /// Walks the connectors from the start elements to every element joined to them; each
        /// element is taken once, so a loop in the network ends.
        /// </summary>
        public static List<Element> GetSystemElements(IEnumerable<Element> start)
        {
            var found = new List<Element>();
            var seen = new HashSet<ElementId>();
            var queue = new Queue<Element>(start.Where(e => seen.Add(e.Id)));
            while (queue.Count > 0)
            {
                Element element = queue.Dequeue();
                found.Add(element);
                foreach (Connector connector in ConnectorUtils.GetConnectors(element))
                {
                    foreach (Connector joined in connector.AllRefs)
                    {
                        if (joined.Owner != null && seen.Add(joined.Owner.Id))
                            queue.Enqueue(joined.Owner);
                    }
                }
            }
            return found;
        }
    }
}
