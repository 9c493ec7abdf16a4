/*
 * Resolves this add-in's component definition and installed component from CurrentPackage, using
 * the id in CurrentComponentId, and derives a Data folder under the install location. The static
 * constructor runs once and throws at the first missing piece. After such a failure, every later
 * access to these fields rethrows a type initialization error, which
 * CheckCurrentPackageAndSoftware turns into a reinstall message. SetBitmapForMainButton sets the
 * ribbon drop-down's large image.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using Ac.Products;
using Ac.Revit.Menu;
using QuareZo.Revit.Extentions.Licencing;
using QuareZo.Utilities;

namespace QuareZo.Revit.SmartSelect
{
    internal class CurrentComponent
    {

        public static Ac.Products.Component Component;
        public static InstalledComponent InstalledComponent;
        public static String ProgramDataFolder;

        static CurrentComponent()
        {
            if (CurrentPackage.Package == null)
            {
                throw new Exception("Failed to load product information for software '" + CurrentComponentId.Id + "')");
            }

            Component = CurrentPackage.Package.Components.GetComponent(CurrentComponentId.Id);
            if (Component == null)
            {
                throw new Exception("Software '" + CurrentComponentId.Id + "' not found in product '" +
                                    CurrentPackage.Package.Definition.Id + "')");
            }

            if (CurrentPackage.InstalledPackage == null)
            {
                throw new Exception("Failed to load installed product information for software '" + CurrentComponentId.Id +
                                    "')");
            }

            InstalledComponent = CurrentPackage.InstalledPackage.InstalledComponents.GetInstalledComponent(CurrentComponentId.Id);
            if (InstalledComponent == null)
            {
                throw new Exception("Installed Software '" + CurrentComponentId.Id + "' not found in product '" +
                                    CurrentPackage.InstalledPackage.Id + "')");
            }

            ProgramDataFolder = Path.Combine(InstalledComponent.ProgramLocation, "Data");
        }

        /// <summary>
        /// Starts from the built-in 32x32 icon. It uses the image named by the ImageFileName
        /// parameter instead when that file exists beside the executing assembly. When update is
        /// true, it overlays the recommended-update badge on whichever image was chosen. A failure
        /// in either step is ignored and leaves the previous image in place.
        /// </summary>
        internal static void SetBitmapForMainButton(DropDownButton mainButton, Boolean update)
        {
            mainButton.LargeImage = Properties.Resources.SmartSelect_icon32x32;
            try
            {
                string dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string imgfile = Component.Parameters.GetValue("ImageFileName");
                if (imgfile != null)
                {
                    string fp = Path.Combine(dir, imgfile);
                    if (File.Exists(fp))
                    {
                        Bitmap img = new Bitmap(fp);
                        mainButton.LargeImage = img;
                    }
                }
            }
            catch
            {
            }

            if (update)
            {
                try
                {
                    System.Drawing.Image img = mainButton.LargeImage;
                    ImageUtils.AddUpdateImage(ref img, Properties.Resources.RecommendedUpdate32);
                    mainButton.LargeImage = new System.Drawing.Bitmap(img);
                }
                catch
                {
                }
            }
        }
    }
}
