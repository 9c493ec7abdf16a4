using System;
using Autodesk.Revit.UI;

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

        public IDockablePaneProvider QuickHideMainView { get; } = new QuickHideMainView();

        public QuickHideTreeWindow SetUIApplication(UIApplication uiApp)
        {
            _uiApp = uiApp;
            return this;
        }

        public QuickHideTreeWindow UpdateDocumentTree()
        {
            throw new NotImplementedException();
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
        public void SetupDockablePane(DockablePaneProviderData data)
        {
            data.FrameworkElement = new Model.NavigationTreeView();
        }
    }
}
