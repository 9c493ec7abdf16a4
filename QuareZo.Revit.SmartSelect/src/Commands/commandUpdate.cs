/*
 * Opens the download page. GetUpdateURL returns the component's UpdateUrl parameter when it is not
 * null, otherwise the static UpdateUrl field, and Start passes that address to the link launcher
 * and reports success.
 */
using QuareZo.Revit.SmartSelect;
using Autodesk.Revit.Attributes;
using System;

using Autodesk.Revit.UI;

namespace QuareZo.Revit.SmartSelect.Commands
{
    [TransactionAttribute(TransactionMode.Manual)]
    [RegenerationAttribute(RegenerationOption.Manual)]
    public class commandUpdate : IExternalCommand, Ac.AppApi.Controllers.Interfaces.ISmartRevitAppWithResult
    {
        /// <summary>
        /// This field is public and mutable, so other code can replace the fallback before
        /// GetUpdateURL reads it.
        /// </summary>
        public static String UpdateUrl = "http://www.vendor.example/Smart-Select-download-page-001/";
        public Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            return Start(commandData.Application);
        }

        public Result Start(UIApplication UiApp)
        {
            Ac.Gui.Controls.HttpLinkLauncher.OpenLink(GetUpdateURL());
            return Result.Succeeded;
        }

        public static string GetUpdateURL()
        {
            if (CurrentComponent.Component.Parameters.GetValue("UpdateUrl") != null)
            {
                return CurrentComponent.Component.Parameters.GetValue("UpdateUrl");
            }

            return UpdateUrl;
        }

    }
}
