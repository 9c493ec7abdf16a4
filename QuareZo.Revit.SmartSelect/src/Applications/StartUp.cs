/*
 * Serves as Revit's external application entry point. OnStartup resets the culture and returns
 * Failed if the package/software check does not pass. Otherwise it hooks a view-activation
 * handler, sets the UI language and builds the ribbon. HideDockablePanel hides the Select & Hide
 * dockable pane the first time a view is activated.
 */
using System;
using QuareZo.Licensing;
using Ac.Mui.Utils;
using Autodesk.Revit.UI.Events;
using QuareZo.Revit.SmartSelect.Commands;
using Autodesk.Revit.Attributes;
using QuareZo.Revit.SmartSelect.Menu;
using QuareZo.Utilities.AppDomainUtils;
using QuareZo.BimTreeCore.UI.QuickHide.Windows;
using mui = Ac.Mui;

namespace QuareZo.Revit.SmartSelect.Applications
{
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class StartUp : Autodesk.Revit.UI.IExternalApplication

    {
        public Autodesk.Revit.UI.Result OnStartup(Autodesk.Revit.UI.UIControlledApplication uIControlledApplication)
        {
            Culture.ResetCurrentCultureToOriginal();
            // If the check fails, nothing is hooked or built and Revit is told the application
            // failed to start.
            if (!CheckCurrentPackageAndSoftware.Check()) return Autodesk.Revit.UI.Result.Failed;
            uIControlledApplication.ViewActivated += new EventHandler<ViewActivatedEventArgs>(HideDockablePanel);
            mui.Localization.Language = ConfigAppDomain.GetDesiredLanguage("en");
            // This must be set before CreateMenu.Create, because CreateRibbon runs the update
            // check only when the flag is true.
            CreateMenu.InitializedFromRevitStartUp = true;
            CreateMenu.Create(uIControlledApplication);            
            return Autodesk.Revit.UI.Result.Succeeded;
        }

        public static void HideDockablePanel(object sender, Autodesk.Revit.UI.Events.ViewActivatedEventArgs e)
        {
            Autodesk.Revit.UI.UIApplication uiApp = sender as Autodesk.Revit.UI.UIApplication;
            if (uiApp != null)
            {
                try
                {
                    // Removing a new delegate for the same static method detaches the handler, so
                    // the pane is hidden at most once per subscription.
                    uiApp.ViewActivated -= new EventHandler<ViewActivatedEventArgs>(HideDockablePanel);

                    Autodesk.Revit.UI.DockablePane dp = uiApp.GetDockablePane(QuickHideTreeWindow.PaneId);
                    if (dp != null)
                        if (dp.IsShown())
                        {
                            dp.Hide();
                        }
                }
                catch
                {
                    // ignored
                }
            }
        }

        public Autodesk.Revit.UI.Result OnShutdown(Autodesk.Revit.UI.UIControlledApplication application)
        {
            return Autodesk.Revit.UI.Result.Succeeded;
        }
    }
}
