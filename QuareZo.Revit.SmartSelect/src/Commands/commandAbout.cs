/*
 * Shows the product's About information without going through Core. It sets the localization
 * language, initializes the app-domain configuration with the product and help address, and
 * restores the original culture. It then gives the installed package, the package definition and
 * this component's id to the licence manager's about dialog. It always returns Succeeded.
 */
using QuareZo.Revit.SmartSelect;
using Autodesk.Revit.Attributes;
using System;

using Ac.Products.Licence;
using Autodesk.Revit.UI;
using QuareZo.Utilities.AppDomainUtils;

namespace QuareZo.Revit.SmartSelect.Commands
{
    [TransactionAttribute(TransactionMode.Manual)]
    [RegenerationAttribute(RegenerationOption.Manual)]
    public class commandAbout : IExternalCommand, Ac.AppApi.Controllers.Interfaces.ISmartRevitAppWithResult
    {
        public Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {

            return Start(commandData.Application);
        }

        public Result Start(UIApplication UiApp)
        {
            Ac.Mui.Localization.Language = ConfigAppDomain.GetDesiredLanguage("en");
            // The help address comes from commandEHelp.GetHelpURL, which reads CurrentComponent. A
            // product-information load failure therefore surfaces here as an exception.
            ConfigAppDomain.InitAppDomain(Ac.Mui.Localization.Language, Properties.Resources.ApplicationData_ProductF63, Properties.Resources.ApplicationData_SubProductF63, commandEHelp.GetHelpURL());

            Ac.Mui.Utils.Culture.ResetCurrentCultureToOriginal();
            String imageFileName = "";
            Ac.Products.Licence.Manager.ShowAboutInfo(CurrentPackage.InstalledPackage, CurrentPackage.Package, CurrentComponentId.Id, imageFileName, QuareZo.Revit.Extentions.Licencing.LicencingManager.ShowLicButton);

            return Result.Succeeded;
        }
    }
}
