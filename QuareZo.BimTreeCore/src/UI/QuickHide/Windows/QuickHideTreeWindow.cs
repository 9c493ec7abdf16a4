using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using QuareZo.BimTreeCore.UI.QuickHide.Models;

namespace QuareZo.BimTreeCore.UI.QuickHide.Windows
{
    /// <summary>
    /// The Select &amp; Hide pane. One instance at a time: it is dropped when the pane is hidden.
    /// </summary>
    public class QuickHideTreeWindow
    {
        public static readonly DockablePaneId PaneId = new DockablePaneId(new Guid("6E3F2A1C-94B7-4C5D-8A20-3B1F7D9E5C42"));

        private static QuickHideTreeWindow _instance;

        private UIApplication _uiApp;

        public static QuickHideTreeWindow GetInstance()
        {
            return _instance ??= new QuickHideTreeWindow();
        }

        public void DestroyInstance()
        {
            if (_instance == this)
                _instance = null;
        }

        /// <summary>
        /// Revit registers the provider once per session, so every instance shares it.
        /// </summary>
        private static readonly QuickHideMainView MainView = new QuickHideMainView();

        public IDockablePaneProvider QuickHideMainView => MainView;

        public QuickHideTreeWindow SetUIApplication(UIApplication uiApp)
        {
            _uiApp = uiApp;
            return this;
        }

        /// <summary>
        /// Gives the pane the active document's elements by category, family and type; an element
        /// without a family goes under its category with its type.
        /// </summary>
        public QuickHideTreeWindow UpdateDocumentTree()
        {
            Document document = _uiApp.ActiveUIDocument.Document;
            var root = new ElementTreeNode(document.Title);
            foreach (Element element in new FilteredElementCollector(document).WhereElementIsNotElementType())
            {
                if (element is Family || element.Category == null)
                    continue;
                ElementTreeNode node = root.Add(element.Category.Name, element.Id);
                ElementType type = document.GetElement(element.GetTypeId()) as ElementType;
                if (type is FamilySymbol symbol)
                    node = node.Add(symbol.Family.Name, element.Id);
                if (type != null)
                    node.Add(type.Name, element.Id);
            }
            MainView.SetTree(root.Children);
            return this;
        }

        /// <summary>
        /// Selects the node's elements in the model; the pane calls it when a node is chosen.
        /// </summary>
        public void SelectElements(ElementTreeNode node)
        {
            _uiApp.ActiveUIDocument.Selection.SetElementIds(node.ElementIds);
        }

        /// <summary>
        /// Shows the pane when it is hidden, and hides it when it is shown.
        /// </summary>
        public void ShowHide(UIApplication uiApp)
        {
            DockablePane pane = uiApp.GetDockablePane(PaneId);
            if (pane.IsShown())
                pane.Hide();
            else
                pane.Show();
        }
    }

    /// <summary>
    /// The pane's provider: Revit asks it for the pane's view when it builds its screen.
    /// </summary>
    public class QuickHideMainView : IDockablePaneProvider
    {
        /// <summary>
        /// The tree that the pane shows.
        /// </summary>
        public IList<ElementTreeNode> Tree { get; private set; } = new List<ElementTreeNode>();

        internal event Action TreeChanged;

        internal void SetTree(IList<ElementTreeNode> tree)
        {
            Tree = tree;
            TreeChanged?.Invoke();
        }

        public void SetupDockablePane(DockablePaneProviderData data)
        {
            data.FrameworkElement = QuickHidePaneView.Create(this);
        }
    }
}
