// Stand-in for the rest of the vendor's framework: the global error state, the error and link
// dialogs (written to the console), the ribbon builder (through the Revit stand-in) and the docked
// app launcher's types.
using System;
using System.Collections.Generic;
using System.Drawing;
using Autodesk.Revit.UI;

namespace Ac
{
    public static class GlobalErrorHandler
    {
        /// <summary>Errors that make the add-in unusable for the rest of the session.</summary>
        public static List<string> Errors { get; } = new List<string>();

        public static bool HaveGlobalErrors() => Errors.Count > 0;
    }
}

namespace Ac.Gui.Forms
{
    public static class ExceptionHandler
    {
        public static Exception LastException { get; private set; }

        public static void Show(Exception exception)
        {
            LastException = exception;
            Console.WriteLine("Error: " + exception.Message);
        }
    }
}

namespace Ac.Gui.Controls
{
    public static class HttpLinkLauncher
    {
        /// <summary>The last address opened; there is no browser here.</summary>
        public static string LastLink { get; private set; }

        public static void OpenLink(string address)
        {
            LastLink = address;
            Console.WriteLine("Open link: " + address);
        }
    }
}

namespace Ac.Revit.Menu
{
    public abstract class MenuItem
    {
    }

    public class Separator : MenuItem
    {
    }

    public class Command : MenuItem
    {
        public Command(string name, string text, string assemblyPath, string className, Image image = null)
        {
            Name = name;
            Text = text;
            AssemblyPath = assemblyPath;
            ClassName = className;
            Image = image;
        }

        public string Name { get; }
        public string Text { get; }
        public string AssemblyPath { get; }
        public string ClassName { get; }
        public Image Image { get; }
    }

    public class DropDownButton : MenuItem
    {
        public DropDownButton(string name, string text)
        {
            Name = name;
            Text = text;
        }

        public string Name { get; }
        public string Text { get; }
        public Image LargeImage { get; set; }
        public List<MenuItem> Items { get; } = new List<MenuItem>();
        public PulldownButton CreatedButton { get; internal set; }
    }

    public class Panel
    {
        public Panel(string id, string name)
        {
            Id = id;
            Name = name;
        }

        public string Id { get; }
        public string Name { get; }
        public List<MenuItem> Items { get; } = new List<MenuItem>();
        public RibbonPanel CreatedPanel { get; internal set; }
        internal HashSet<MenuItem> CreatedItems { get; } = new HashSet<MenuItem>();
    }

    public static class MenuCreator
    {
        /// <summary>Makes the tab and the panel when they are missing, then the panel's items that
        /// are not made yet; it may be called again after more items are added.</summary>
        public static void Create(UIControlledApplication application, Panel panel, string tabName)
        {
            tabName = string.IsNullOrWhiteSpace(tabName) ? "Add-Ins" : tabName;
            if (!new List<string>(application.GetRibbonTabs()).Contains(tabName))
                application.CreateRibbonTab(tabName);
            if (panel.CreatedPanel == null)
                panel.CreatedPanel = application.CreateRibbonPanel(tabName, panel.Name);

            foreach (MenuItem item in panel.Items)
            {
                if (!panel.CreatedItems.Add(item))
                    continue;
                if (item is Command command)
                    panel.CreatedPanel.AddItem(ToData(command));
                else if (item is DropDownButton dropDown)
                {
                    var data = new PulldownButtonData(dropDown.Name, dropDown.Text) { LargeImage = dropDown.LargeImage };
                    dropDown.CreatedButton = (PulldownButton)panel.CreatedPanel.AddItem(data);
                    foreach (MenuItem child in dropDown.Items)
                    {
                        if (child is Command childCommand)
                            dropDown.CreatedButton.AddPushButton(ToData(childCommand));
                        else if (child is Separator)
                            dropDown.CreatedButton.AddSeparator();
                    }
                }
            }
        }

        private static PushButtonData ToData(Command command) =>
            new PushButtonData(command.Name, command.Text, command.AssemblyPath, command.ClassName) { Image = command.Image, LargeImage = command.Image };
    }
}

namespace Ac.AppApi.Controllers.Interfaces
{
    using Ac.AppApi.Models.Menu;

    /// <summary>A command that the docked app launcher starts.</summary>
    public interface ISmartRevitAppWithResult
    {
        Result Start(UIApplication uiApp);
    }

    /// <summary>Gives the docked app launcher the add-in's menu.</summary>
    public interface IDocableMenuCreator
    {
        DocableMenu CreateDocableAplicationMenus(UIApplication uiApp);
    }
}

namespace Ac.AppApi.Models.Menu
{
    [Serializable]
    public class DockableMenuItem
    {
        public DockableMenuItem(string name, string text, string assemblyPath, string className, Image image = null)
        {
            Name = name;
            Text = text;
            AssemblyPath = assemblyPath;
            ClassName = className;
            Image = image;
        }

        public string Name { get; }
        public string Text { get; }
        public string AssemblyPath { get; }
        public string ClassName { get; }
        public Image Image { get; }
    }

    [Serializable]
    public class MenuGroupDefinition
    {
        public string Text { get; set; }
    }

    [Serializable]
    public class DocableMenuGroup
    {
        public MenuGroupDefinition Definition { get; } = new MenuGroupDefinition();
        public List<DockableMenuItem> MenuItems { get; } = new List<DockableMenuItem>();
    }

    [Serializable]
    public class DocableMenu
    {
        public List<DocableMenuGroup> MenuGroups { get; } = new List<DocableMenuGroup>();
    }
}
