/*
 * Delegates to Core.Core in the same way as its sibling commands, differing only in the action
 * name and the localized transaction group label. The static uiApp and TransactionGroupName are
 * overwritten on every run, so they must be set before core.Start().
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

    public class cSelectElementsRoomSpaceByType : IExternalCommand, IExternalCommandAvailability, Ac.AppApi.Controllers.Interfaces.ISmartRevitAppWithResult
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }

        public Result Start(UIApplication UiApp)
        {
            Core.Core core = new Core.Core();

            Core.Core.uiApp = UiApp;
            // nameof keeps the action string in step with the class name if the class is renamed.
            core.action = nameof(cSelectElementsRoomSpaceByType);
            core.actionParam = "";

            Core.Core.TransactionGroupName = mui.Localization.GetString("commandSelectElementsRoomSpaceByType");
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
