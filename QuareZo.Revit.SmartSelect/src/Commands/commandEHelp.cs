/*
 * Opens the help page through the link launcher. GetHelpURL, which Core and the About command also
 * use, picks the address by precedence.
 */
using QuareZo.Revit.SmartSelect;
using Autodesk.Revit.Attributes;
using System;

using Autodesk.Revit.UI;
using QuareZo.Utilities.AppDomainUtils;

namespace QuareZo.Revit.SmartSelect.Commands
{
    [TransactionAttribute(TransactionMode.Manual)]
    [RegenerationAttribute(RegenerationOption.Manual)]

    public class commandEHelp : IExternalCommand, Ac.AppApi.Controllers.Interfaces.ISmartRevitAppWithResult
    {
        public Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            return Start(commandData.Application);
        }

        public Result Start(UIApplication UiApp)
        {
            Ac.Gui.Controls.HttpLinkLauncher.OpenLink(GetHelpURL());
            return Result.Succeeded;
        }

        public static string GetHelpURL()
        {
            // The first choice is the help address configured for the component in the app domain.
            // It is read twice: once to reject blank or whitespace values and once to return it.
            if (!String.IsNullOrWhiteSpace(ConfigAppDomain.GetHelpAdress(CurrentComponent.Component)))
            {
                return ConfigAppDomain.GetHelpAdress(CurrentComponent.Component);
            }

            // The next choice is the component's EHelpUrl parameter, which is returned even when
            // empty because only null is rejected. The last choice is a fixed default.
            if (CurrentComponent.Component.Parameters.GetValue("EHelpUrl") != null)
            {
                return CurrentComponent.Component.Parameters.GetValue("EHelpUrl");
            }

            return "https://help.vendor.example/";
        }
    }
}
