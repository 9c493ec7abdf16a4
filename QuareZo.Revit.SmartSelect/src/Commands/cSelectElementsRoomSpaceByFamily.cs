/*
 * Ribbon and dockable-menu command that hands the work to Core.Core. Execute and Start share one
 * path: it stores the UIApplication in a static field, tags the run with this class's name as the
 * action and a localized transaction group name, then returns whatever Result the core reports.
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

    public class cSelectElementsRoomSpaceByFamily : IExternalCommand, IExternalCommandAvailability, Ac.AppApi.Controllers.Interfaces.ISmartRevitAppWithResult
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }

        public Result Start(UIApplication UiApp)
        {
            Core.Core core = new Core.Core();

            Core.Core.uiApp = UiApp;
            core.action = nameof(cSelectElementsRoomSpaceByFamily);
            core.actionParam = "";

            Core.Core.TransactionGroupName = mui.Localization.GetString("commandSelectElementsRoomSpaceByFamily");
            core.Start();

            return core.Result;
        }

        public bool IsCommandAvailable(UIApplication applicationData,
          CategorySet selectedCategories)
        {
            // The command is available regardless of the selected categories.
            return true;
        }
    }
}
