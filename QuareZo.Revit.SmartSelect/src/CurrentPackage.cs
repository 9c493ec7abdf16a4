/*
 * Loads the product package, and the installed package matched to this assembly's location, once
 * in the static constructor, and throws if either is missing. CurrentComponent and the commands
 * read both fields. CheckLicence passes both fields, with the component id, to the licence
 * manager.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using Ac.Products;

namespace QuareZo.Revit.SmartSelect
{
    internal class CurrentPackage
    {
        public static Ac.Products.Package Package;
        public static InstalledPackageBase InstalledPackage;

        static CurrentPackage()
        {
            Package = Ac.Products.Package.Load();
            if (Package == null)
            {
                throw new Exception("Failed to load product information for software '" + CurrentComponentId.Id + "')");
            }

            InstalledPackage = InstalledPackageAnalizer.GetInstalledPackage(Package, Assembly.GetExecutingAssembly().Location);
            if (InstalledPackage == null)
            {
                throw new Exception("Failed to load installed product information for software '" + CurrentComponentId.Id + "')");
            }
        }


        public static Boolean CheckLicence()
        {
            return Ac.Products.Licence.Manager.CheckLicence(Package, InstalledPackage, CurrentComponentId.Id);
        }
    }
}
