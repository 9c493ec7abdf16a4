/*
 * Thin entry point into Core.Core. The Revit Execute hook and the ISmartRevitAppWithResult Start
 * method both end in the same core run, keyed by this class's name, with the transaction group
 * titled from the commandSelectElementsSystemEnds string.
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

    public class cSelectElementsSystemEnds : IExternalCommand, IExternalCommandAvailability, Ac.AppApi.Controllers.Interfaces.ISmartRevitAppWithResult
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Start(commandData.Application);
        }

        public Result Start(UIApplication UiApp)
        {
            Core.Core core = new Core.Core();

            // This field is static, so it is shared with every other command that uses Core.Core,
            // and each run replaces it.
            Core.Core.uiApp = UiApp;
            core.action = nameof(cSelectElementsSystemEnds);
            core.actionParam = "";

            Core.Core.TransactionGroupName = mui.Localization.GetString("commandSelectElementsSystemEnds");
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
