/*
 * Builds the add-in's ribbon panel and registers the Select & Hide dockable pane. Create registers
 * the pane first, then picks the ribbon tab name and calls CreateRibbon. CreateRibbon adds a
 * standalone Select & Hide button and a Quick Select dropdown holding selection commands, help,
 * about and, when a newer build is required, an update entry. The static
 * InitializedFromRevitStartUp flag gates the update check, and hiding the pane's frame destroys
 * its window singleton.
 */
using System.Reflection;
using System;
using QuareZo.Revit.SmartSelect.Commands;
using QuareZo.Wpf.Extensions;
using QuareZo.TreeListViewControl;
using QuareZo.BimCore;
using QuareZo.BimTreeCore.UI.QuickHide.Windows;
using QuareZo.BimTreeCore;
using QuareZo.ElementUtils.PushButtonUtils;
using QuareZo.Revit.Extentions.AppVerCheckUtils;
using QuareZo.Revit.SmartSelect.Properties;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using Ac.Revit.Menu;
using Ac.Products;
using DropDownButton = Ac.Revit.Menu.DropDownButton;
using mui = Ac.Mui;

namespace QuareZo.Revit.SmartSelect.Menu
{
    using Resources = QuareZo.Revit.SmartSelect.Properties.Resources;

    internal class CreateMenu
    {
        /// <summary>
        /// Stays false unless StartUp.OnStartup sets it before Create. While it is false,
        /// CreateRibbon skips the version check and never adds the update item.
        /// </summary>
        public static bool InitializedFromRevitStartUp = false;
        // --------------------------------------------------------
        // Create Menu

        public static void Create(UIControlledApplication application)
        {
            RegisterDockablePane(application);

            // The component's RibbonTabName wins unless it is null, empty or whitespace; for
            // example, a component value of " " falls back to the package's RibbonTabName.
            string tabName = !string.IsNullOrWhiteSpace(CurrentComponent.Component.Parameters.GetValue("RibbonTabName")) ? CurrentComponent.Component.Parameters.GetValue("RibbonTabName") : CurrentPackage.Package.Parameters.GetValue("RibbonTabName");
            CreateRibbon(application,tabName, CurrentComponent.Component.Definition.Id, CurrentComponent.Component.DisplayName);
        }

        public static void CreateRibbon(UIControlledApplication application,string ribbonTabName, string panelId, string panelName)
        {
            // Every ribbon command is given this assembly's file path.
            string path = Assembly.GetExecutingAssembly().Location;

            Ac.Revit.Menu.Panel popupPanel = new Ac.Revit.Menu.Panel(panelId, panelName);
            // First creation of the panel. The Select & Hide button below is added straight to
            // popupPanel.CreatedPanel, while the dropdown goes into popupPanel.Items and reaches
            // the ribbon through the second MenuCreator.Create call further down.
            Ac.Revit.Menu.MenuCreator.Create(application, popupPanel, ribbonTabName);

            PushButtonData pushButtonDataQuickHide = PushButtonDataUtils
                .GetDataFromCreatedMenuItem(new Ac.Revit.Menu.Command(typeof(cQuickHide).FullName,
                    Ac.Mui.Localization.GetString("labelSelectHide", "Select & Hide") ?? "",
                    path, typeof(cQuickHide).FullName), string.Empty);
            PushButtonDataUtils.SetBitmapForPusButtonData(pushButtonDataQuickHide,
                Resources.QuickHide_Icon,
                Resources.QuickHide_Icon);

            popupPanel.CreatedPanel.AddItem(pushButtonDataQuickHide);

//_____________________________________________________________________________

            Ac.Revit.Menu.DropDownButton ddb =
                new Ac.Revit.Menu.DropDownButton(panelId, mui.Localization.GetString("labelQuickSelect", "Quick Select"));
                
            bool isUpdateRequiredForCurrentBuild = false;
            if (InitializedFromRevitStartUp)
            {
                string updateUrl = "";
                string shortName = "";
                try
                {
                    // If the parameter lookup throws, shortName stays empty and the version check
                    // still runs with it.
                    shortName = CurrentComponent.Component.Parameters.GetValue("AppShortName");
                }
                catch
                {
                    // ignored
                }

                // updateUrl is filled by reference and stored on commandUpdate, where the update
                // command can read it.
                isUpdateRequiredForCurrentBuild = VersionCheck.IsUpdateRequiredForCurrentBuild(shortName,ref updateUrl, CurrentPackage.Package.Definition.Id,
                    CurrentPackage.Package.VersionMinor, CurrentPackage.Package.Definition.VersionMajor,
                    CurrentPackage.Package.VersionBuild);
                commandUpdate.UpdateUrl = updateUrl;
            }

            // The main dropdown's image depends on whether an update is required.
            CurrentComponent.SetBitmapForMainButton(ddb, isUpdateRequiredForCurrentBuild);

            popupPanel.Items.Add(ddb);

            // Items appear in the order they are added: three room/space commands, a separator,
            // three system commands, a separator, then help and about.
            ddb.Items.Add(new Ac.Revit.Menu.Command(typeof(cSelectElementsRoomSpace).FullName, mui.Localization.GetString("commandSelectElementsRoomSpace"), path, typeof(cSelectElementsRoomSpace).FullName));
            ddb.Items.Add(new Ac.Revit.Menu.Command(typeof(cSelectElementsRoomSpaceByFamily).FullName, mui.Localization.GetString("commandSelectElementsRoomSpaceByFamily"), path, typeof(cSelectElementsRoomSpaceByFamily).FullName));
            ddb.Items.Add(new Ac.Revit.Menu.Command(typeof(cSelectElementsRoomSpaceByType).FullName, mui.Localization.GetString("commandSelectElementsRoomSpaceByType"), path, typeof(cSelectElementsRoomSpaceByType).FullName));
            ddb.Items.Add(new Ac.Revit.Menu.Separator());
            ddb.Items.Add(new Ac.Revit.Menu.Command(typeof(cSelectElementsSystem).FullName, mui.Localization.GetString("commandSelectElementsSystem"), path, typeof(cSelectElementsSystem).FullName));
            ddb.Items.Add(new Ac.Revit.Menu.Command(typeof(cSelectElementsSystemWithoutEnds).FullName, mui.Localization.GetString("commandSelectElementsSystemWithoutEnds"), path, typeof(cSelectElementsSystemWithoutEnds).FullName));
            ddb.Items.Add(new Ac.Revit.Menu.Command(typeof(cSelectElementsSystemEnds).FullName, mui.Localization.GetString("commandSelectElementsSystemEnds"), path, typeof(cSelectElementsSystemEnds).FullName));
            ddb.Items.Add(new Ac.Revit.Menu.Separator());
            ddb.Items.Add(new Ac.Revit.Menu.Command(typeof(commandEHelp).FullName, mui.Localization.GetString(nameof(commandEHelp)), path, typeof(commandEHelp).FullName, Resources.cEHelp));

            ddb.Items.Add(new Ac.Revit.Menu.Command(typeof(commandAbout).FullName, mui.Localization.GetString(nameof(commandAbout)), path, typeof(commandAbout).FullName, Resources.icon_16x16_about1));
            // The update entry is appended last, and only when the startup version check reported
            // a required update.
            if (isUpdateRequiredForCurrentBuild)
            {
                ddb.Items.Add(new Ac.Revit.Menu.Command(typeof(commandUpdate).FullName,
                    VersionCheck.GetUpdateFunctionName(CurrentPackage.Package.Components.Count,CurrentPackage.Package.DisplayName), path, typeof(commandUpdate).FullName,
                    Resources.RecommendedUpdate));
            }           

            // Second creation with the same panel and tab. ddb.CreatedButton is used after this
            // call, so the help setup must stay below it.
            Ac.Revit.Menu.MenuCreator.Create(application, popupPanel, ribbonTabName);

            // Help
            try
            {
                // One URL-type ContextualHelp pointing at commandEHelp.GetHelpURL() is shared by
                // the dropdown and each of its push buttons. Any failure here is swallowed, which
                // leaves the ribbon without context help rather than aborting startup.
                ContextualHelp contextHelp =
                    new(ContextualHelpType.Url, commandEHelp.GetHelpURL());
                ddb.CreatedButton.SetContextualHelp(contextHelp);

                foreach (PushButton pb in ddb.CreatedButton.GetItems())
                {
                    pb.SetContextualHelp(contextHelp);
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// Loads the pane's dependencies, subscribes to frame visibility changes and registers the
        /// pane under QuickHideTreeWindow.PaneId with the window singleton's view. Any exception is
        /// written to the Revit journal as message and stack trace, and registration stops at the
        /// point of failure.
        /// </summary>
        public static void RegisterDockablePane(UIControlledApplication application)
        {
            try
            {
                // Making these instances loads their assemblies before the pane view is built.
                new WpfStylesPreload();
                new TreeListViewControlHack(); // to preload the assembly bytes 
                new BimCorePreload(); // to preload the assembly bytes 
                new BimTreeCoreHack();


            application.DockableFrameVisibilityChanged +=
                ApplicationOnDockableFrameVisibilityChanged;
            application.RegisterDockablePane(QuickHideTreeWindow.PaneId,
                Ac.Mui.Localization.GetString("labelSelectHide", "Select & Hide") ?? "",
                QuickHideTreeWindow.GetInstance().QuickHideMainView);
            }
            catch (Exception ex)
            {
                application.ControlledApplication.WriteJournalComment(ex.Message, true);
                application.ControlledApplication.WriteJournalComment(ex.StackTrace, true);
            }
        }

        

        /// <summary>
        /// Acts only when the event refers to this add-in's pane and the frame has just become
        /// hidden. The null-conditional on e makes a null argument fail the test, and &amp;&amp;
        /// keeps e.DockableFrameShown from being read in that case. Errors from DestroyInstance are
        /// ignored.
        /// </summary>
        private static void ApplicationOnDockableFrameVisibilityChanged(object sender, DockableFrameVisibilityChangedEventArgs e)
        {
            try
            {
                if (e?.PaneId == QuickHideTreeWindow.PaneId && !e.DockableFrameShown)
                {
                    QuickHideTreeWindow.GetInstance().DestroyInstance();
                }
            }
            catch
            {
                // ignored
            }
        }
    }
}
