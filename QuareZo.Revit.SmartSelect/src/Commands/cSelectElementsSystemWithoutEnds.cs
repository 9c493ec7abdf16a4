/*
 * Passes control to Core.Core with the action set to this class's name and an empty action
 * parameter. The static UIApplication and the localized transaction group name are assigned before
 * Start, and the core's Result is returned unchanged to Revit or the caller.
 */
using QuareZo.Revit.SmartSelect.Core;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using mui = Ac.Mui;

namespace QuareZo.Revit.SmartSelect.Commands
{
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]

    public class cSelectElementsSystemWithoutEnds : IExternalCommand, IExternalCommandAvailability, Ac.AppApi.Controllers.Interfaces.ISmartRevitAppWithResult
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }

        public Result Start(UIApplication UiApp)
        {
            Core.Core core = new Core.Core();

            Core.Core.uiApp = UiApp;
            core.action = nameof(cSelectElementsSystemWithoutEnds);
            core.actionParam = "";

            Core.Core.TransactionGroupName = mui.Localization.GetString("commandSelectElementsSystemWithoutEnds");
            core.Start();

            return core.Result;
        }

        public bool IsCommandAvailable(UIApplication applicationData,
            CategorySet selectedCategories)
        {
            // Returns true for any UIApplication and category set, so Revit never disables the
            // command.
            return true;
        }
    }
}
