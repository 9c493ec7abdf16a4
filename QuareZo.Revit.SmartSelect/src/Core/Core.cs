/*
 * Runs each SmartSelect action behind a licence check and shared setup. Commands set the static
 * uiApp and TransactionGroupName, fill action on an instance and call Start, which hands
 * StartProtected to LicencingValidation.StartIfValid. StartProtected resets culture and language
 * and initializes the app domain and analytics. It then either dispatches action to a private
 * routine inside a transaction group and transaction, or calls back a supplied ICommandStart
 * instead. The routine's Result decides between commit-and-assimilate and rollback, and the
 * commands return that Result.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Ac;
using Ac.Gui.Forms;
using Ac.Mui;
using Ac.Mui.Utils;
using Ac.Products;
using Ac.Products.Licence;
using Autodesk.Revit.Attributes;
using QuareZo.Common.Command;
using QuareZo.DataAnalytics.GoogleAnalytics;
using QuareZo.ElementExtentions;
using QuareZo.ElementExtentions.StorageClasses;
using QuareZo.ElementUtils;
using QuareZo.ElementUtils.SelectionFilter;
using QuareZo.Licensing;
using QuareZo.ProgressBar;
using QuareZo.Revit.Extentions;
using QuareZo.Revit.Extentions.ElementsFilter;
using QuareZo.Revit.Extentions.MEP.CompleteSystemElementsWalker;
using QuareZo.Revit.Extentions.Utilities;
using QuareZo.Revit.SmartSelect.Properties;
using QuareZo.Survey.BusinessLogic;
using QuareZo.Utilities.AppDomainUtils;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using QuareZo.BimTreeCore.UI.QuickHide.Windows;

namespace QuareZo.Revit.SmartSelect.Core
{
    internal class Core
    {
        /// <summary>
        /// Static and shared by all instances. Each command sets it before Start, and it names both
        /// the group and the inner transaction.
        /// </summary>
        public static string TransactionGroupName;

        /// <summary>
        /// Static, so the last command to run overwrites it. The walker manager is handed this same
        /// value.
        /// </summary>
        public static UIApplication uiApp;
        public Autodesk.Revit.DB.Document document;
        public ElementSet elements;

        /// <summary>
        /// Selects the routine in StartProtected's switch. An unknown value runs nothing and leaves
        /// Result at Failed, so the empty transaction is rolled back.
        /// </summary>
        public string action;
        public string actionParam;
        public string message;
        /// <summary>
        /// Set to Failed at the start of StartProtected, then replaced by the routine's or
        /// callback's result. The commands read it after Start returns.
        /// </summary>
        public Result Result;

        private HashSet<ElementInfoCS> _selectedElements;

        private List<ElementInfoCS> _allElements;

        private ICommandStart _command { get; set; }

        private TransactionGroup _transactionGroup;

        /// <summary>
        /// Stores the callback before the shared Start, so StartProtected takes the delegation
        /// branch.
        /// </summary>
        public void Start(ICommandStart command)
        {
            _command = command;
            Start();
        }

        public void Start()
        {
            // StartProtected is passed as the action, and the SmartSelect licence check as the
            // condition for running it.
            LicencingValidation.StartIfValid(StartProtected, Licenses.CheckForSmartSelectLicense);
        }

        public void StartProtected()
        {
            Transaction transaction = null;
            try
            {
                // Set before any early return, so a global error or an exception still reports
                // Failed.
                this.Result = Result.Failed;

                if (GlobalErrorHandler.HaveGlobalErrors())
                    return;

                // The culture reset comes first and the English decimal format comes last, so the
                // reset cannot undo the format.
                Culture.ResetCurrentCultureToOriginal();
                Localization.Language = ConfigAppDomain.GetDesiredLanguage("en");
                Culture.SetEnglishDecimalNumberFormat();

                // GetHelpURL and DisplayName read CurrentComponent, so a product-information
                // failure throws here and goes to the catch below.
                ConfigAppDomain.InitAppDomain(
                    Localization.Language,
                    Properties.Resources.ApplicationData_ProductF63,
                    Properties.Resources.ApplicationData_SubProductF63,
                    Revit.SmartSelect.Commands.commandEHelp.GetHelpURL(),
                    CurrentComponent.Component.DisplayName
                    );
                ConfigAppDomain.SetComponentName(CurrentComponent.Component.Definition.Name);


                Localization.DebugMode = false;
                // Tracking is initialized only when allowed. The success events below are queued
                // regardless, and SendEvents is called only under the same check.
                if (Ga4Helper.CanEnableGA())
                {
                    InitializeGA();
                }

                if (_command == null)
                {
                    // The document, group and transaction are created only on this branch. On the
                    // ICommandStart path they stay null.
                    this.document = uiApp.ActiveUIDocument.Document;
                    _allElements = new List<ElementInfoCS>();
                    _selectedElements = new HashSet<ElementInfoCS>();
                    // The group starts before the transaction so that, on success, Assimilate
                    // merges the committed transaction into one undo entry named
                    // TransactionGroupName.
                    _transactionGroup = new TransactionGroup(this.document);
                    _transactionGroup.Start(TransactionGroupName);
                    transaction = new Transaction(this.document);
                    transaction.Start(TransactionGroupName);

                    // command implementation
                    switch (this.action)
                    {
                        case "cSelectElementsRoomSpace":
                            this.Result = SelectElementsRoomSpace(false, false);
                            // Each success event is sent after its routine returns, whatever
                            // Result the routine gave. It is skipped only when the routine throws.
                            Ga4Helper.SendSuccessEventToGa("SelectElementsRoomSpaceCmd", "None");
                            break;
                        case "cSelectElementsRoomSpaceByFamily":
                            this.Result = SelectElementsRoomSpace(true, false);
                            Ga4Helper.SendSuccessEventToGa("SelectElementsRoomSpaceByFamilyCmd", "None");
                            break;
                        case "cSelectElementsRoomSpaceByType":
                            this.Result = SelectElementsRoomSpace(false, true);
                            Ga4Helper.SendSuccessEventToGa("SelectElementsRoomSpaceByTypeCmd", "None");
                            break;
                        case "cFilterElements":
                            this.Result = FilterElements();
                            Ga4Helper.SendSuccessEventToGa("FilterElementsCmd", "None");
                            break;
                        case "cSelectElementsSystem":
                            this.Result = SelectElementsSystem();
                            Ga4Helper.SendSuccessEventToGa("SelectElementsSystemCmd", "None");
                            break;
                        case "cSelectElementsSystemWithoutEnds":
                            this.Result = SelectElementsSystemWithoutEnds();
                            Ga4Helper.SendSuccessEventToGa("SelectElementsSystemWithoutEndsCmd", "None");
                            break;
                        case "cSelectElementsSystemEnds":
                            this.Result = SelectElementsSystemEnds();
                            Ga4Helper.SendSuccessEventToGa("SelectElementsSystemEndsCmd", "None");
                            break;
                    }

                    // transaction processing
                    if (this.Result == Result.Succeeded)
                    {
                        // The system and room/space routines always return Succeeded. The rollback
                        // branch is therefore reached only through FilterElements' result or an
                        // unmatched action.
                        transaction.Commit();
                        _transactionGroup.Assimilate();
                    }
                    else
                    {
                        transaction.RollBack();
                        _transactionGroup.RollBack();
                    }
                }
                else
                {
                    // The callback does its own work, and no transaction or group is opened for it
                    // here.
                    this.Result = _command.Start();
                }

                if (Ga4Helper.CanEnableGA())
                {
                    Ga4Helper.SendEvents();
                }

            }

            catch (Exception ex)
            {
                Progress.Hide();
                try
                {
                    // A group cannot close while the transaction inside it is open, so that one is
                    // rolled back first. Both are null when an ICommandStart was used and may already
                    // be closed, so a second failure here is ignored and the original exception is
                    // the one shown.
                    if (transaction?.GetStatus() == TransactionStatus.Started)
                    {
                        transaction.RollBack();
                    }
                    _transactionGroup.RollBack();
                }
                catch (Exception )
                {
                }
                ExceptionHandler.Show(ex);
              
            }
            // Reached after success or after a handled exception, but not after the early return
            // on global errors.
            Progress.Hide();
            SurveyHelper.InitializeSurvey();
        }

        /// <summary>
        /// Passes the login user id, the Revit version and the package's minor version to the GA4
        /// tracker. Any failure is swallowed, so analytics setup does not stop the command.
        /// </summary>
        private void InitializeGA()
        {
            try
            {
                string uniqueUserId = uiApp.Application.LoginUserId;
                string measurementId = "<GA4_MEASUREMENT_ID>";
                string apiSecret = "<GA4_API_SECRET>";
                string revitVersion = uiApp.Application.VersionNumber;
                string productShortName = "SmartSelect";
                string addInVersion = CurrentPackage.Package.VersionMinor.ToString();

                QuareZo.DataAnalytics.GoogleAnalytics.Ga4Helper.InitializeGA4Tracking(uniqueUserId, measurementId, apiSecret, revitVersion, productShortName, addInVersion);
            }
            catch { }
        }


             

        /// <summary>
        /// The three system routines differ only in the two flags given to SelectSystem: (true,
        /// false) here, (false, true) for without ends, and (false, false) for the whole system.
        /// Each returns Succeeded whatever was selected.
        /// </summary>
        private Result SelectElementsSystemEnds()
        {

            SystemElementsWalkerManager sewMng = new SystemElementsWalkerManager();
            sewMng.uiApp = uiApp;
            sewMng.SelectSystem(true, false, "System Element Walker");

            return Result.Succeeded;
        }

        private Result SelectElementsSystemWithoutEnds()
        {
           
            SystemElementsWalkerManager sewMng = new SystemElementsWalkerManager();
            sewMng.uiApp = uiApp;
            sewMng.SelectSystem(false, true, "System Element Walker");

            return Result.Succeeded;
        }

        private Result SelectElementsSystem()
        {
            SystemElementsWalkerManager sewMng = new SystemElementsWalkerManager();
            sewMng.uiApp = uiApp;
            sewMng.SelectSystem(false, false, "System Element Walker");

            return Result.Succeeded;

        }

        private Result FilterElements()
        {
            
            // Passes the filter's own Result through, so a cancelled or failed filter rolls back
            // the transaction.
            return ElementsFilter.FilterElements(uiApp);
        }

        /// <summary>
        /// Reads the selection before clearing it, then selects the family instances that
        /// GetAllFamilyInstancesInSpatialElements returns for the gathered items, using the two
        /// flags. If nothing was gathered, or null came back, the selection is only cleared, and
        /// Succeeded is still returned.
        /// </summary>
        private Result SelectElementsRoomSpace(bool familyFilter, bool typeFilter)
        {
            // get currently inserted data
            InsertedElementData insertedData = GetSelectedAllowedElements(uiApp);

            // clear selection
            SelectionUtils.ClearSelection(uiApp.ActiveUIDocument);

            // select elements in rooms
            if (insertedData != null && insertedData.Items != null && insertedData.Items.Count > 0)
            {
                List<FamilyInstance> elements = insertedData.GetAllFamilyInstancesInSpatialElements(familyFilter, typeFilter);
                SelectionUtils.SelectElements(
                   uiApp.ActiveUIDocument,
                   elements,
                   false
                   );
            }

            return Result.Succeeded;
        }

        /// <summary>
        /// Prompts for a single family instance. Cancellation or any other error is swallowed and
        /// yields null.
        /// </summary>
        public FamilyInstance GetElementFromRvt()
        {
            try
            {
                FamilyInstance instance = SelectionUtils.PromptUserToSelectInModel(uiApp, ObjectType.Element, new FamilyInstanceFilter(), Localization.GetString("aaaaa"), true) as FamilyInstance;
                if (instance != null)
                {
                    return instance;
                }
            }
            catch (Exception )
            {
            }

            return default;
        }

       
        /// <summary>
        /// Uses the current selection, or prompts for one element when the selection is empty. Each
        /// element is added with the spatial element that ElementInfoCS.GetSpatialElement finds for
        /// it. Any exception makes it return null, which SelectElementsRoomSpace treats like an
        /// empty result.
        /// </summary>
        public static InsertedElementData GetSelectedAllowedElements(UIApplication uiApp)
        {
            try
            {
                InsertedElementData insertedData = new InsertedElementData();
                List<Element> refs = SelectionUtils.GetElementsFromSelection(uiApp.ActiveUIDocument);
              
                
                if (refs.Count == 0)
                {
                    Element element = PromptUserToSelectSingleElement(uiApp);
                    if (element != default)
                    {
                        refs.Add(element);
                    }
                }
                foreach (var item in refs)
                {
                    SpatialElement spatialElement = ElementInfoCS.GetSpatialElement(item, false);
                    insertedData.AddItem(spatialElement, item);
                }
                return insertedData;
            }
            catch (Exception)
            {
            }
            return default;
        }

        /// <summary>
        /// PickObject throws when the user cancels. That and any other failure yield null, so the
        /// caller adds nothing.
        /// </summary>
        private static Element PromptUserToSelectSingleElement(UIApplication uiApp)
        {
            try
            {
                Reference element = uiApp.ActiveUIDocument.Selection.PickObject(ObjectType.Element);
                if (element != default)
                {
                    return uiApp.ActiveUIDocument.Document.GetElement(element);
                }
                return default;
            }
            catch
            {

            }
            return default;
        }

    }
}
