/*
 * Revit external command that passes the element-filter action to the shared Core runner. Execute
 * forwards the application to Start, which sets Core's static application and localized
 * transaction-group name, tags a new Core with the action string, runs it and returns the Result
 * that Core recorded. The command always reports itself as available.
 */
using QuareZo.Revit.SmartSelect;
using Autodesk.Revit.Attributes;
using System.Text;

using Autodesk.Revit.UI;

namespace QuareZo.Revit.SmartSelect.Commands
{   
    [TransactionAttribute(TransactionMode.Manual)]
    [RegenerationAttribute(RegenerationOption.Manual)]
    public class cFilterElements : IExternalCommand, IExternalCommandAvailability, Ac.AppApi.Controllers.Interfaces.ISmartRevitAppWithResult
    {
        public Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            return Start(commandData.Application);
        }

        public Result Start(UIApplication UiApp)
        {
            Revit.SmartSelect.Core.Core myPlugin = new Revit.SmartSelect.Core.Core();
            Revit.SmartSelect.Core.Core.uiApp = UiApp;
            // This must match a case label in Core.StartProtected exactly. Otherwise no routine
            // runs and the Result stays Failed.
            myPlugin.action = "cFilterElements";
            myPlugin.actionParam = "";
            Revit.SmartSelect.Core.Core.TransactionGroupName = Ac.Mui.Localization.GetString("commandFilterElements");
            myPlugin.Start();
            return myPlugin.Result;
        }

        public bool IsCommandAvailable(UIApplication applicationData, Autodesk.Revit.DB.CategorySet selectedCategories)
        {
            return true;
        }
    }
}
