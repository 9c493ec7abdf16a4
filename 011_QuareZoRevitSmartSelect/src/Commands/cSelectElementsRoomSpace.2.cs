using QuareZo.Revit.SmartSelect.Core;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using mui = Ac.Mui;

namespace QuareZo.Revit.SmartSelect.Commands
{
    /// <summary>
    /// Runs as a thin entry point: all selection work is done by Core, chosen by the action name
    /// set below. Manual transaction mode lets Core open its own transaction group.
    /// </summary>
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]

    public class cSelectElementsRoomSpace : IExternalCommand, IExternalCommandAvailability, Ac.AppApi.Controllers.Interfaces.ISmartRevitAppWithResult
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }

        public Result Start(UIApplication UiApp)
        {
            Core.Core core = new Core.Core();

            Core.Core.uiApp = UiApp;

            // Core picks its behaviour from this string, so renaming the class changes the action
            // Core receives.
            core.action = nameof(cSelectElementsRoomSpace);
            core.actionParam = "";

            // Static, so it holds whichever command last started; it is set before Start so Core
            // can read it.
            Core.Core.TransactionGroupName = mui.Localization.GetString("commandSelectElementsRoomSpace");
            core.Start();

            return core.Result;
        }

        public bool IsCommandAvailable(UIApplication applicationData,
          CategorySet selectedCategories)
        {
            return true;
        }
    }
}
