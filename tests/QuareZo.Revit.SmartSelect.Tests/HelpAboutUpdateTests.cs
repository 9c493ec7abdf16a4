/*
 * Tests the help, about and update commands and the images of the ribbon buttons. The tests change
 * state that the whole add-in shares: the component parameters, the app domain settings, the
 * update source environment variable, the listing file and the console writer. Each test puts them
 * back in a finally block. Opened links are read back from HttpLinkLauncher.LastLink. The ribbon
 * checks run StartUp.OnStartup on a fresh UIControlledApplication each time, because the host
 * throws when a tab is created twice.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using Ac.Gui.Controls;
using Autodesk.Revit.UI;
using QuareZo.Revit.Extentions.AppVerCheckUtils;
using QuareZo.Revit.SmartSelect.Applications;
using QuareZo.Revit.SmartSelect.Commands;
using QuareZo.Utilities;
using QuareZo.Utilities.AppDomainUtils;
using Xunit;

namespace QuareZo.Revit.SmartSelect.Tests
{
    public class HelpAboutUpdateTests
    {
        /// <summary>
        /// The live parameter set of the add-in's component; values set here are seen by the
        /// commands under test.
        /// </summary>
        private static Ac.Products.Parameters ComponentParameters => CurrentComponent.Component.Parameters;

        [Fact]
        public void HelpOpensTheConfiguredAddressElseTheComponentsElseTheFallback()
        {
            string componentHelp = ComponentParameters.GetValue("EHelpUrl");
            var uiApp = new Session().UiApp;
            try
            {
                // The configured address comes first, and the command opens it.
                ConfigAppDomain.InitAppDomain("en", "product", "sub", "https://help.configured.example/");
                Assert.Equal(Result.Succeeded, new commandEHelp().Start(uiApp));
                Assert.Equal("https://help.configured.example/", HttpLinkLauncher.LastLink);

                // A help address of only spaces counts as none, so the component's EHelpUrl is
                // used instead.
                ConfigAppDomain.InitAppDomain("en", "product", "sub", "   ");
                Assert.Equal(componentHelp, commandEHelp.GetHelpURL());

                // With no component address either, the fixed fallback address is used.
                ComponentParameters.SetValue("EHelpUrl", null);
                Assert.Equal("https://help.vendor.example/", commandEHelp.GetHelpURL());
            }
            finally
            {
                // Restores the component's help address so that the other tests see it unchanged.
                ComponentParameters.SetValue("EHelpUrl", componentHelp);
            }
        }

        [Fact]
        public void AboutShowsTheProductVersionAndComponent()
        {
            var output = new StringWriter();
            // The about command writes its text to the console, so the output is captured here and
            // read only after standard output is restored.
            Console.SetOut(output);
            try
            {
                Assert.Equal(Result.Succeeded, new commandAbout().Start(new Session().UiApp));
            }
            finally
            {
                Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
            }
            Assert.Contains("About: QuareZo Smart Select 1.0.0", output.ToString());
            Assert.Contains("About: component Smart Select", output.ToString());
            Assert.Contains("[Licence...]", output.ToString());
        }

        [Fact]
        public void ANewerBuildAddsTheBadgeAndTheUpdateEntryWhichOpensTheUpdateAddress()
        {
            string listing = Path.GetTempFileName();
            string componentUpdate = ComponentParameters.GetValue("UpdateUrl");
            // The update check reads its listing from the file named in this environment variable;
            // each line gives a name, a version and an address, split by |.
            Environment.SetEnvironmentVariable(VersionCheck.UpdateSourceSetting, listing);
            try
            {
                // Neither line counts as a newer build of this add-in, whose version is 1.0.0, so
                // no Upgrade! entry is added.
                File.WriteAllText(listing, "Other|9.0.0|https://other.example/\nSmartSelect|1.0.0|https://same.example/\n");
                Assert.DoesNotContain("Upgrade!", MenuLabels(new UIControlledApplication()));

                // Version 1.0.1 under the add-in's id is newer than 1.0.0, so the menu ends with
                // Upgrade!.
                File.WriteAllText(listing, "F63-QUAREZO-SMARTSELECT|1.0.1|https://update.example/smart-select\n");
                Assert.Equal("Upgrade!", MenuLabels(new UIControlledApplication()).Last());
                // The component's UpdateUrl still comes first; once it is cleared, the command
                // opens the address from the listing.
                Assert.Equal(componentUpdate, commandUpdate.GetUpdateURL());
                ComponentParameters.SetValue("UpdateUrl", null);
                Assert.Equal(Result.Succeeded, new commandUpdate().Start(new Session().UiApp));
                Assert.Equal("https://update.example/smart-select", HttpLinkLauncher.LastLink);

                // With the listing gone, the check reports no update and leaves url as it was.
                File.Delete(listing);
                string url = "unchanged";
                Assert.False(VersionCheck.IsUpdateRequiredForCurrentBuild("SmartSelect", ref url, "id", 0, 1, 0));
                Assert.Equal("unchanged", url);
            }
            finally
            {
                Environment.SetEnvironmentVariable(VersionCheck.UpdateSourceSetting, null);
                ComponentParameters.SetValue("UpdateUrl", componentUpdate);
                File.Delete(listing);
            }
        }

        /// <summary>
        /// Runs startup and returns the entry texts of the pulldown, which is the second item of
        /// the first panel on the QuareZo tab; separators are left out.
        /// </summary>
        private static string[] MenuLabels(UIControlledApplication application)
        {
            new StartUp().OnStartup(application);
            var pulldown = (PulldownButton)application.GetRibbonPanels("QuareZo")[0].GetItems()[1];
            return pulldown.GetItems().Select(b => b.ItemText).ToArray();
        }

        [Fact]
        public void TheUpdateBadgeIsDrawnOntoACopy()
        {
            // A 32 by 32 image gets a red 8 by 8 badge. The badge lands in the bottom-right
            // corner, so pixel 31,31 is red, and the top-left stays transparent. The original
            // bitmap keeps no badge because the ref is given a new image.
            Image image = new Bitmap(32, 32);
            Image original = image;
            var badge = new Bitmap(8, 8);
            using (Graphics graphics = Graphics.FromImage(badge))
                graphics.Clear(Color.Red);

            ImageUtils.AddUpdateImage(ref image, badge);

            Assert.NotSame(original, image);
            Assert.Equal(Color.Red.ToArgb(), ((Bitmap)image).GetPixel(31, 31).ToArgb());
            Assert.Equal(0, ((Bitmap)image).GetPixel(0, 0).A);
            Assert.Equal(0, ((Bitmap)original).GetPixel(31, 31).A);
        }

        [Fact]
        public void TheMainButtonTakesTheImageFileBesideTheAddInElseTheBuiltInIcon()
        {
            // The custom image is looked for beside the add-in assembly, under the name from the
            // ImageFileName parameter.
            string file = Path.Combine(Path.GetDirectoryName(typeof(CurrentComponent).Assembly.Location), ComponentParameters.GetValue("ImageFileName"));
            var button = new Ac.Revit.Menu.DropDownButton("id", "Quick Select");
            try
            {
                using (var custom = new Bitmap(32, 32))
                {
                    custom.SetPixel(5, 5, Color.Blue);
                    custom.Save(file);
                }
                CurrentComponent.SetBitmapForMainButton(button, false);
                Assert.Equal(Color.Blue.ToArgb(), ((Bitmap)button.LargeImage).GetPixel(5, 5).ToArgb());

                // A file that is not an image, like a missing file, leaves the built-in icon,
                // which is transparent at pixel 5,5.
                File.WriteAllText(file, "not an image");
                CurrentComponent.SetBitmapForMainButton(button, false);
                Assert.Equal(0, ((Bitmap)button.LargeImage).GetPixel(5, 5).A);

                File.Delete(file);
                CurrentComponent.SetBitmapForMainButton(button, false);
                Assert.Equal(0, ((Bitmap)button.LargeImage).GetPixel(5, 5).A);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
