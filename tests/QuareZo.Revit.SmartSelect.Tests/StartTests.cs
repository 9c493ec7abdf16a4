/*
 * Covers the add-in's start paths and command entry points. One test checks the ribbon panel, the
 * Quick Select pulldown with its separators and help links, and the Select & Hide pane that
 * StartUp.OnStartup registers. Another checks the docked start path and the menu groups from
 * DocableAppLauncher. A third calls every command through IExternalCommand.Execute and checks that
 * each stops at the refused licence without touching the selection, the pane or the document. The
 * last two check label lookup with its fallback, and that start-up fails with a dialog when the
 * .package.xml files are absent, run inside a separate AppDomain.
 */
using System;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using QuareZo.BimTreeCore.UI.QuickHide.Windows;
using QuareZo.Revit.SmartSelect.Applications;
using QuareZo.Revit.SmartSelect.Commands;
using QuareZo.Revit.SmartSelect.Menu;
using QuareZo.SmartBrowser.Mui;
using Xunit;

namespace QuareZo.Revit.SmartSelect.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartInRevitBuildsTheRibbonAndRegistersThePane()
        {
            var application = new UIControlledApplication();

            Assert.Equal(Result.Succeeded, new StartUp().OnStartup(application));

            // Assert.Single both requires exactly one panel under "QuareZo" and returns it.
            RibbonPanel panel = Assert.Single(application.GetRibbonPanels("QuareZo"));
            Assert.Equal("Smart Select", panel.Name);
            var items = panel.GetItems();
            Assert.Equal("Select & Hide", Assert.IsType<PushButton>(items[0]).ItemText);
            var quickSelect = Assert.IsType<PulldownButton>(items[1]);
            Assert.Equal("Quick Select", quickSelect.ItemText);
            // b?.ItemText gives null for a null entry, which is how the separators appear in the
            // expected list.
            Assert.Equal(new[]
            {
                "Select Elements In Room/Space", "Select Elements In Room/Space (Same Family as Selected)",
                "Select Elements In Room/Space (Same Family Type as Selected)", null,
                "Select Elements In System", "Select System Without Ends", "Select System Ends", null,
                "Help", "About"
            }, quickSelect.GetItemsAndSeparators().Select(b => b?.ItemText));
            // GetItems skips separators, so index 5 is the sixth button, "Select System Ends".
            Assert.Equal(typeof(cSelectElementsSystemEnds).FullName, quickSelect.GetItems()[5].ClassName);

            string help = commandEHelp.GetHelpURL();
            Assert.Equal(help, quickSelect.GetContextualHelp().HelpPath);
            // The pulldown and every button in it must share the one help URL from commandEHelp.
            Assert.All(quickSelect.GetItems(), b => Assert.Equal(help, b.GetContextualHelp().HelpPath));

            // The UIApplication is built with no document, and only the pane registered at
            // start-up is looked up by its id.
            DockablePane pane = new UIApplication(application, null).GetDockablePane(QuickHideTreeWindow.PaneId);
            Assert.Equal("Select & Hide", pane.Title);
            Assert.IsType<QuickHideMainView>(pane.Provider);
        }

        [Fact]
        public void DockedStartRegistersThePaneAndGivesTheMenu()
        {
            var application = new UIControlledApplication();
            // The docked path starts through the static DockStartupShutDown.OnStartup rather than
            // StartUp.
            DockStartupShutDown.OnStartup(application);
            var uiApp = new UIApplication(application, new Document());

            var menu = new DocableAppLauncher().CreateDocableAplicationMenus(uiApp);

            // The docked Quick Select group adds Filter Elements and has no separators, Help or
            // About, unlike the ribbon pulldown.
            Assert.Equal(new[] { "Select & Hide", "Quick Select", "Help" }, menu.MenuGroups.Select(g => g.Definition.Text));
            Assert.Equal(typeof(cQuickHide).FullName, Assert.Single(menu.MenuGroups[0].MenuItems).ClassName);
            Assert.Equal(new[]
            {
                "Select Elements In Room/Space", "Select Elements In Room/Space (Same Family as Selected)",
                "Select Elements In Room/Space (Same Family Type as Selected)", "Select Elements In System",
                "Select System Without Ends", "Select System Ends", "Filter Elements"
            }, menu.MenuGroups[1].MenuItems.Select(i => i.Text));

            // The view handler was subscribed: the first view activation hides the shown pane.
            DockablePane pane = uiApp.GetDockablePane(QuickHideTreeWindow.PaneId);
            uiApp.ActivateView();
            Assert.False(pane.IsShown());
        }

        [Fact]
        public void EveryCommandBehindCoreStopsAtTheRefusedLicence()
        {
            // Each command is called through Execute rather than RunProtected, so the licence gate
            // in front of Core is what is exercised.
            var session = new Session();
            var chair = session.Instance(session.Type(session.Category("Furniture"), "Chair", "Chair A"));
            session.Select(chair);
            DockablePane pane = session.UiApp.GetDockablePane(QuickHideTreeWindow.PaneId);
            var output = new StringWriter();
            // Console output is captured so that the licence messages can be counted. The finally
            // block restores a standard output writer so that later output is not lost in the
            // StringWriter.
            Console.SetOut(output);
            try
            {
                foreach (IExternalCommand command in new IExternalCommand[]
                {
                    new cSelectElementsRoomSpace(), new cSelectElementsRoomSpaceByFamily(), new cSelectElementsRoomSpaceByType(),
                    new cSelectElementsSystem(), new cSelectElementsSystemWithoutEnds(), new cSelectElementsSystemEnds(),
                    new cFilterElements(), new cQuickHide()
                })
                {
                    string message = "";
                    command.Execute(new ExternalCommandData(session.UiApp), ref message, new ElementSet());
                }
            }
            finally
            {
                Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
            }

            // One message line is expected per command: eight commands give eight lines. The
            // output is split on '\n' so that each line can be tested with StartsWith.
            Assert.Equal(8, output.ToString().Split('\n').Count(l => l.StartsWith("Licence: no valid licence for Smart Select")));
            // A refused run must leave the selection as it was, the pane still shown and the
            // document not open for changes.
            Assert.Equal(Session.Ids(chair), session.Selected());
            Assert.True(pane.IsShown());
            Assert.False(session.Document.IsModifiable);
        }

        [Fact]
        public void LabelsComeFromTheAddInsStringsElseTheDefault()
        {
            // The key is found, so the fallback "x" is ignored.
            Assert.Equal("Select Elements In System", SmartBrowserMui.GetString("commandSelectElementsSystem", "x"));
            Assert.Equal("Quick Select", SmartBrowserMui.GetString("labelQuickSelect", "Quick Select"));
            string language = Ac.Mui.Localization.Language;
            // Language is static state. It is restored in finally so that "de" does not leak into
            // other tests, and under it commandAbout, given with no default, must still resolve to
            // "About".
            Ac.Mui.Localization.Language = "de";
            try
            {
                Assert.Equal("About", SmartBrowserMui.GetString("commandAbout"));
            }
            finally
            {
                Ac.Mui.Localization.Language = language;
            }
        }

        [Fact]
        public void StartWithoutThePackageDataFailsWithTheMessage()
        {
            string here = Path.GetDirectoryName(typeof(StartTests).Assembly.Location);
            // A Guid in the name gives each run its own temporary folder.
            string copy = Path.Combine(Path.GetTempPath(), "smartselect-nopackage-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(copy);
            // Every file is copied except the *.package.xml files, so the add-in starts without
            // its product data.
            foreach (string file in Directory.GetFiles(here).Where(f => !f.EndsWith(".package.xml")))
                File.Copy(file, Path.Combine(copy, Path.GetFileName(file)));
            // ApplicationBase points the new domain at the copy, so its assemblies load from
            // there. Results come back only through SetData and GetData as strings.
            AppDomain domain = AppDomain.CreateDomain("no package", null, new AppDomainSetup { ApplicationBase = copy });
            try
            {
                domain.DoCallBack(StartWithoutPackage);
                Assert.Equal("Failed", domain.GetData("result"));
                Assert.Equal("MessageBoxForm", domain.GetData("dialog"));
                Assert.Contains("Failed to load product information", (string)domain.GetData("error"));
            }
            finally
            {
                // The domain is unloaded before the folder is deleted, so the assemblies it loaded
                // no longer hold files in the copy.
                AppDomain.Unload(domain);
                Directory.Delete(copy, true);
            }
        }

        /// <summary>
        /// Runs inside the other domain through DoCallBack, so it is static and captures no state.
        /// </summary>
        private static void StartWithoutPackage()
        {
            // A Windows Forms timer ticks every 100 ms on the message loop of any open dialog and
            // closes each open form. This stops OnStartup's error dialog from blocking, and it
            // records the name of the form it closed.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList())
                {
                    AppDomain.CurrentDomain.SetData("dialog", form.GetType().Name);
                    form.Close();
                }
            };
            timer.Start();
            Result result = new StartUp().OnStartup(new UIControlledApplication());
            timer.Stop();
            AppDomain.CurrentDomain.SetData("result", result.ToString());
            // The inner message of the last exception the handler saw, or null when there is none.
            AppDomain.CurrentDomain.SetData("error", Ac.Gui.Forms.ExceptionHandler.LastException?.InnerException?.Message);
        }
    }
}
