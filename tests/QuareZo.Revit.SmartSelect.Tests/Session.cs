/*
 * Sets up one add-in session for a test. It runs StartUp.OnStartup on a UIControlledApplication,
 * then wraps that application and a new Document in a UIApplication. It also offers helpers that
 * create categories, types and instances, set and read the active selection, and run a Core action
 * by name. Selected and Ids both sort by id value, so tests compare lists without depending on
 * selection order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using QuareZo.Revit.SmartSelect.Applications;

namespace QuareZo.Revit.SmartSelect.Tests
{
    /// <summary>A Revit session on the stand-in, started as Revit starts the add-in.</summary>
    internal class Session
    {
        public readonly UIControlledApplication Started = new UIControlledApplication();
        public readonly Document Document = new Document();
        public readonly UIApplication UiApp;

        public Session()
        {
            new StartUp().OnStartup(Started);
            UiApp = new UIApplication(Started, Document);
        }

        /// <summary>
        /// The counter is static and counts down, so every category from every session gets a
        /// distinct negative id: -3000000, then -3000001, and so on.
        /// </summary>
        private static long _nextCategoryId = -3000000;

        public Category Category(string name) => new Category(_nextCategoryId--, name);

        public FamilySymbol Type(Category category, string family, string type) =>
            new FamilySymbol(Document, new Family(Document, category, family), type);

        public FamilyInstance Instance(FamilySymbol type) => new FamilyInstance(Document, type);

        public void Select(params Element[] elements) =>
            UiApp.ActiveUIDocument.Selection.SetElementIds(elements.Select(e => e.Id).ToList());

        public List<ElementId> Selected() => UiApp.ActiveUIDocument.Selection.GetElementIds().OrderBy(i => i.Value).ToList();

        public static List<ElementId> Ids(params Element[] elements) => elements.Select(e => e.Id).OrderBy(i => i.Value).ToList();

        /// <summary>Runs an action of Core behind the licence check, as the tests of what lies behind it do.</summary>
        public Result RunProtected(string action)
        {
            var core = new Core.Core { action = action, actionParam = "" };
            // uiApp and TransactionGroupName are static on Core. They are reassigned on every run
            // so that each action sees this session's application.
            Core.Core.uiApp = UiApp;
            Core.Core.TransactionGroupName = action;
            core.StartProtected();
            // Result is read from the instance after StartProtected returns, so it holds whatever
            // outcome the protected run left.
            return core.Result;
        }
    }
}
