using System;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;

namespace QuareZo.Revit.SmartSelect.Applications
{
    public class DockStartupShutDown
    {
        /// <summary>
        /// RegisterDockablePane runs here without building the ribbon or running the update check,
        /// because InitializedFromRevitStartUp is not set on this path.
        /// </summary>
        public static void OnStartup(UIControlledApplication application)
        {
            // "attach" to the ViewActivated event, which occurs when we initially
            // open the Revit UI.
            // (Since our dialog is MODELESS, we need to watch for other events, as well.)
            application.ViewActivated += new EventHandler<ViewActivatedEventArgs>(StartUp.HideDockablePanel);
            Menu.CreateMenu.RegisterDockablePane(application);
        }

        public static void OnShutdown(UIControlledApplication application)
        {
        }
    }
}
