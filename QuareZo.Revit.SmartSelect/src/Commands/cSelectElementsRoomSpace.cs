/*
 * Revit external command that runs Core's room/space selection with neither family nor type
 * filtering. Start sets Core's static application and localized group name, names the action, runs
 * Core and returns the Result it recorded. The command is always available.
 */
using QuareZo.Revit.SmartSelect;
using Autodesk.Revit.Attributes;
using System.Text;

using Autodesk.Revit.UI;

namespace QuareZo.Revit.SmartSelect.Commands
{  
    [TransactionAttribute(TransactionMode.Manual)]
    [RegenerationAttribute(RegenerationOption.Manual)]
    public class cSelectElementsRoomSpace : IExternalCommand, IExternalCommandAvailability, Ac.AppApi.Controllers.Interfaces.ISmartRevitAppWithResult
    {
        public Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            return Start(commandData.Application);
        }

        public Result Start(UIApplication UiApp)
        {
            Revit.SmartSelect.Core.Core myPlugin = new Revit.SmartSelect.Core.Core();
            Revit.SmartSelect.Core.Core.uiApp = UiApp;
            // Core also handles ByFamily and ByType variants of this action string, and each of
            // those passes true for one of the two filter flags.
            myPlugin.action = "cSelectElementsRoomSpace";
            myPlugin.actionParam = "";
            Revit.SmartSelect.Core.Core.TransactionGroupName = Ac.Mui.Localization.GetString("commandSelectElementsRoomSpace");
            myPlugin.Start();
            return myPlugin.Result;
        }

        public bool IsCommandAvailable(UIApplication applicationData, Autodesk.Revit.DB.CategorySet selectedCategories)
        {
            return true;
        }
    }
}
