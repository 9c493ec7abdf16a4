// Does Revit's part and no more, on the Revit stand-in: starts the add-in, prints the ribbon that it
// built and the journal; given a command's class name, runs that command on a small model and prints
// the result, the selection and the journal. Then it starts the docked app launcher's path.
using System;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using QuareZo.Revit.SmartSelect.Applications;
using QuareZo.Revit.SmartSelect.Menu;

internal static class Program
{
    /// <summary>
    /// Returns 0 whatever the command's result; a command name that is not found throws from
    /// GetType, since throwOnError is true.
    /// </summary>
    private static int Main(string[] args)
    {
        var application = new UIControlledApplication();
        Console.WriteLine("StartUp.OnStartup: " + new StartUp().OnStartup(application));
        foreach (string tab in application.GetRibbonTabs())
        {
            Console.WriteLine("Tab: " + tab);
            foreach (RibbonPanel panel in application.GetRibbonPanels(tab))
            {
                Console.WriteLine("  Panel: " + panel.Name);
                foreach (RibbonItem item in panel.GetItems())
                {
                    Console.WriteLine("    " + item.GetType().Name + ": " + item.ItemText);
                    // GetItemsAndSeparators gives null for a separator, printed as a dashed line.
                    if (item is PulldownButton pulldown)
                        foreach (PushButton button in pulldown.GetItemsAndSeparators())
                            Console.WriteLine("      " + (button == null ? "----" : button.ItemText));
                }
            }
        }
        PrintJournal(application.ControlledApplication);

        // args[0] names a class in the Commands namespace; an optional "--select" as args[1]
        // preselects Chair 1 before the command runs.
        if (args.Length > 0)
        {
            Document document = SampleModel(out Element preselected);
            var uiApp = new UIApplication(application, document);
            if (preselected != null && args.Length > 1 && args[1] == "--select")
                uiApp.ActiveUIDocument.Selection.SetElementIds(new[] { preselected.Id });
            Type type = typeof(StartUp).Assembly.GetType("QuareZo.Revit.SmartSelect.Commands." + args[0], true);
            var command = (IExternalCommand)Activator.CreateInstance(type);
            string message = "";
            // The message argument starts empty and is not printed afterwards; the element set
            // passed in is empty.
            Console.WriteLine(args[0] + ".Execute: " + command.Execute(new ExternalCommandData(uiApp), ref message, new ElementSet()));
            // The selection is printed by element name after the command, so it shows what the
            // command left selected.
            Console.WriteLine("Selection: " + string.Join(", ", uiApp.ActiveUIDocument.Selection.GetElementIds().Select(id => document.GetElement(id).Name)));
            PrintJournal(uiApp.Application);
        }

        // The docked launcher's path starts on a new controlled application, whose journal is
        // printed on its own at the end.
        var docked = new UIControlledApplication();
        DockStartupShutDown.OnStartup(docked);
        Console.WriteLine("DockStartupShutDown.OnStartup: done");
        // The docked UIApplication is given no document.
        foreach (var group in new DocableAppLauncher().CreateDocableAplicationMenus(new UIApplication(docked, null)).MenuGroups)
        {
            Console.WriteLine("Docked group: " + group.Definition.Text);
            foreach (var item in group.MenuItems)
                Console.WriteLine("  " + item.Text);
        }
        PrintJournal(docked.ControlledApplication);
        return 0;
    }

    private static void PrintJournal(ControlledApplication application)
    {
        // Prints "(empty)" on the header line when nothing was journaled; otherwise each entry
        // follows, indented.
        Console.WriteLine("Journal: " + (application.Journal.Count == 0 ? "(empty)" : ""));
        foreach (string line in application.Journal)
            Console.WriteLine("  " + line);
    }

    /// <summary>Two rooms and a space with furniture, and a duct run from a tee to two terminals.</summary>
    private static Document SampleModel(out Element preselected)
    {
        var document = new Document("Sample");
        var furniture = new Category(-2000080, "Furniture");
        var chairs = new Family(document, furniture, "Chair");
        var chair = new FamilySymbol(document, chairs, "Chair 450");
        var desk = new FamilySymbol(document, new Family(document, furniture, "Desk"), "Desk 1600");
        var office = new Room(document, "Office");
        var meeting = new Room(document, "Meeting");
        var plant = new Space(document, "Plant space");
        // Chair 1 is the element that "--select" preselects; it stands in Office like Desk 1,
        // while Desk 2 has only a space.
        preselected = new FamilyInstance(document, chair, "Chair 1") { Room = office };
        new FamilyInstance(document, desk, "Desk 1") { Room = office };
        new FamilyInstance(document, chair, "Chair 2") { Room = meeting };
        new FamilyInstance(document, desk, "Desk 2") { Space = plant };

        var ducts = new Category(-2008000, "Ducts");
        var duct = new MEPCurve(document, ducts, "Duct 1");
        var terminals = new FamilySymbol(document, new Family(document, new Category(-2008013, "Air Terminals"), "Diffuser"), "600x600");
        var teeType = new FamilySymbol(document, new Family(document, new Category(-2008010, "Duct Fittings"), "Tee"), "Tee");
        var tee = new FamilyInstance(document, teeType, "Tee 1");
        // The tee gets a fitting MEP model so it can carry connectors: one joined to the duct,
        // then one to each terminal, three in all.
        tee.MEPModel = new MechanicalFitting(tee, PartType.Tee);
        duct.ConnectorManager.AddConnector().ConnectTo(tee.MEPModel.ConnectorManager.AddConnector());
        // Each terminal joins the tee through its single connector, so it has exactly one
        // connected connector, which ConnectorUtils.IsSystemEnd counts as a system end.
        for (int i = 1; i <= 2; i++)
        {
            var terminal = new FamilyInstance(document, terminals, "Diffuser " + i);
            terminal.MEPModel = new MEPModel(terminal);
            tee.MEPModel.ConnectorManager.AddConnector().ConnectTo(terminal.MEPModel.ConnectorManager.AddConnector());
        }
        // A second, unconnected connector leaves the duct's other end open; with one connected
        // connector out of two, the duct also counts as a system end.
        duct.ConnectorManager.AddConnector();
        return document;
    }
}
