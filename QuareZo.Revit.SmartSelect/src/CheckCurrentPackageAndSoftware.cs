/*
 * Checks that product and installed-component information can be loaded, then shows a reinstall
 * message and the error and returns false if loading fails.
 */
using System;
using System.Windows.Forms;
using Ac.Gui.Forms;
using QuareZo.Licensing;

namespace QuareZo.Revit.SmartSelect
{
    internal class CheckCurrentPackageAndSoftware
    {
        public static bool Check()
        {
            try
            {
                string val;
                // The values are thrown away. Reading each static member runs the static
                // constructors of CurrentPackage and CurrentComponent, and those throw when
                // information is missing.
                val = CurrentPackage.Package.Definition.Id;
                val = CurrentPackage.InstalledPackage.Id;
                val = CurrentComponent.Component.Definition.Id;
                val = CurrentComponent.InstalledComponent.Id;

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to load product information." + Environment.NewLine + "Please try to reinstall this product.");

                ExceptionHandler.Show(ex);

                return false;
            }
        }
    }
}
