/*
 * Opens the quick-hide tree window for the active Revit document through Core. This command passes
 * itself to Core as an ICommandStart, so Core does its licence and environment setup and then
 * calls back the parameterless Start instead of opening its own transaction. The UiApp property is
 * assigned before that callback because the callback reads it. Success and failure are both sent
 * as analytics events.
 */
using QuareZo.BimTreeCore.UI.QuickHide.Windows;
using QuareZo.Common.Command;
using QuareZo.DataAnalytics.GoogleAnalytics;
using QuareZo.Revit.SmartSelect;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using System;
using System.Text;


namespace QuareZo.Revit.SmartSelect.Commands
{   
    [TransactionAttribute(TransactionMode.Manual)]
    public class cQuickHide : ICommandStart, IExternalCommand, Ac.AppApi.Controllers.Interfaces.ISmartRevitAppWithResult
    {
        public UIApplication UiApp { get; set; }
     
        public Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            return Start(commandData.Application);
        }

        public Result Start(UIApplication uiApp)
        {
            Revit.SmartSelect.Core.Core myPlugin = new Revit.SmartSelect.Core.Core();
            Revit.SmartSelect.Core.Core.uiApp = this.UiApp = uiApp;
            myPlugin.action = "cQuickHide";
            myPlugin.actionParam = "";
            Revit.SmartSelect.Core.Core.TransactionGroupName = Ac.Mui.Localization.GetString("labelQuickHide", "Select & Hide");
            myPlugin.Start(this);
            return myPlugin.Result;
        }

        public Result Start()
        {
            try
            {
                QuickHideTreeWindow.GetInstance().SetUIApplication(UiApp).UpdateDocumentTree().ShowHide(UiApp);
                Ga4Helper.SendSuccessEventToGa("QuickHideCmd", "None");
            }
            catch (Exception ex)
            {
                // A failure is written to the Revit journal with its stack trace and returned as
                // Failed instead of being rethrown. Core's catch block therefore never sees it,
                // and no exception dialog appears.
                UiApp.Application.WriteJournalComment(ex.Message, true);
                UiApp.Application.WriteJournalComment(ex.StackTrace, true);
                Ga4Helper.SendFailedEventToGa("QuickHideCmd", "None");
                return Result.Failed;
            }
            return Result.Succeeded;
        }
        #region side method
        public bool IsCommandAvailable(UIApplication applicationData, Autodesk.Revit.DB.CategorySet selectedCategories)
        {
            return true;
        }
        #endregion

    }
}
