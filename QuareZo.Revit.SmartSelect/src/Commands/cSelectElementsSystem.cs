/*
 * Runs the shared Core.Core workflow for this command. The static UIApplication and transaction
 * group name are set first, the instance action is this class's name with an empty parameter, and
 * Start's outcome becomes the command's Result.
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

    public class cSelectElementsSystem : IExternalCommand, IExternalCommandAvailability, Ac.AppApi.Controllers.Interfaces.ISmartRevitAppWithResult
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }

        public Result Start(UIApplication UiApp)
        {
            Core.Core core = new Core.Core();

            Core.Core.uiApp = UiApp;
            core.action = nameof(cSelectElementsSystem);
            core.actionParam = "";

            Core.Core.TransactionGroupName = mui.Localization.GetString("commandSelectElementsSystem");
            core.Start();

            // Core.Result is read only after Start returns, so it reflects this run and not an
            // earlier one.
            return core.Result;
        }

        public bool IsCommandAvailable(UIApplication applicationData,
          CategorySet selectedCategories)
        {
            return true;
        }
    }
}
