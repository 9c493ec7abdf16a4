// Stand-in for Revit's host and UI API (Autodesk.Revit.UI, .ApplicationServices, .Attributes,
// .Exceptions): a host with no screen. It keeps the ribbon, the dockable panes, the journal and the
// selection for a reader, and answers a pick with what the caller set up. Button images are
// System.Drawing images so that the add-in runs under Mono.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.UI.Selection;

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode { Manual, ReadOnly }
    public enum RegenerationOption { Manual }

    [AttributeUsage(AttributeTargets.Class)]
    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionMode mode) { Mode = mode; }
        public TransactionMode Mode { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RegenerationAttribute : Attribute
    {
        public RegenerationAttribute(RegenerationOption option) { Option = option; }
        public RegenerationOption Option { get; }
    }
}

namespace Autodesk.Revit.Exceptions
{
    public class OperationCanceledException : Exception
    {
        public OperationCanceledException(string message) : base(message) { }
    }
}

namespace Autodesk.Revit.ApplicationServices
{
    /// <summary>The journal: every comment written, in order.</summary>
    public class ControlledApplication
    {
        public List<string> Journal { get; } = new List<string>();
        /// <summary>
        /// Appends only the comment text and ignores timeStamp, where Revit writes the comment to
        /// its journal file and adds a time stamp when timeStamp is true.
        /// </summary>
        public void WriteJournalComment(string comment, bool timeStamp) => Journal.Add(comment);
    }

    public class Application : ControlledApplication
    {
        public string LoginUserId { get; set; } = Environment.UserName;
        /// <summary>
        /// Starts as the fixed "2024" whatever the caller runs under, where Revit reports the
        /// version of the running program.
        /// </summary>
        public string VersionNumber { get; set; } = "2024";
    }
}

namespace Autodesk.Revit.UI
{
    public enum Result { Succeeded = 0, Failed = -1, Cancelled = 1 }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public interface IExternalCommandAvailability
    {
        bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories);
    }

    public class ExternalCommandData
    {
        public ExternalCommandData(UIApplication application) { Application = application; }
        public UIApplication Application { get; }
    }

    /// <summary>What the startup application and the running session share: one host.</summary>
    internal class Host
    {
        public Application Application = new Application();
        public Dictionary<string, List<RibbonPanel>> Tabs = new Dictionary<string, List<RibbonPanel>>();
        public Dictionary<DockablePaneId, DockablePane> Panes = new Dictionary<DockablePaneId, DockablePane>();
        public EventHandler<ViewActivatedEventArgs> ViewActivated;
        public EventHandler<DockableFrameVisibilityChangedEventArgs> VisibilityChanged;
    }

    public class UIControlledApplication
    {
        internal readonly Host Host = new Host();

        public ControlledApplication ControlledApplication => Host.Application;

        public event EventHandler<ViewActivatedEventArgs> ViewActivated
        {
            add => Host.ViewActivated += value;
            remove => Host.ViewActivated -= value;
        }

        public event EventHandler<DockableFrameVisibilityChangedEventArgs> DockableFrameVisibilityChanged
        {
            add => Host.VisibilityChanged += value;
            remove => Host.VisibilityChanged -= value;
        }

        public void CreateRibbonTab(string tabName)
        {
            if (Host.Tabs.ContainsKey(tabName)) throw new ArgumentException("Tab '" + tabName + "' already exists.");
            Host.Tabs[tabName] = new List<RibbonPanel>();
        }

        public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
        {
            if (!Host.Tabs.TryGetValue(tabName, out var panels)) throw new ArgumentException("Tab '" + tabName + "' does not exist.");
            var panel = new RibbonPanel(panelName);
            panels.Add(panel);
            return panel;
        }

        public List<RibbonPanel> GetRibbonPanels(string tabName) => Host.Tabs[tabName].ToList();

        /// <summary>The tabs that the add-ins made, in order.</summary>
        public IEnumerable<string> GetRibbonTabs() => Host.Tabs.Keys;

        public void RegisterDockablePane(DockablePaneId id, string title, IDockablePaneProvider provider)
        {
            if (Host.Panes.ContainsKey(id)) throw new ArgumentException("A pane with this id is already registered.");
            Host.Panes[id] = new DockablePane(Host, id, title, provider);
        }
    }

    /// <summary>The running session. Made from the startup application, it shares its events and panes.</summary>
    public class UIApplication
    {
        internal readonly Host Host;

        public UIApplication(Document document) : this(new UIControlledApplication(), document) { }

        public UIApplication(UIControlledApplication startedFrom, Document document)
        {
            Host = startedFrom.Host;
            ActiveUIDocument = document == null ? null : new UIDocument(document);
        }

        public UIDocument ActiveUIDocument { get; }
        public Application Application => Host.Application;

        public event EventHandler<ViewActivatedEventArgs> ViewActivated
        {
            add => Host.ViewActivated += value;
            remove => Host.ViewActivated -= value;
        }

        public DockablePane GetDockablePane(DockablePaneId id)
        {
            if (!Host.Panes.TryGetValue(id, out var pane)) throw new InvalidOperationException("The pane is not registered.");
            return pane;
        }

        /// <summary>The user activates a view: Revit raises ViewActivated with this session as sender.</summary>
        public void ActivateView() => Host.ViewActivated?.Invoke(this, new ViewActivatedEventArgs(ActiveUIDocument?.Document));
    }

    public class UIDocument
    {
        public UIDocument(Document document)
        {
            Document = document;
            Selection = new Selection.Selection(document);
        }

        public Document Document { get; }
        public Selection.Selection Selection { get; }
    }

    public class DockablePaneId : IEquatable<DockablePaneId>
    {
        public DockablePaneId(Guid guid) { Guid = guid; }
        public Guid Guid { get; }
        public bool Equals(DockablePaneId other) => other is not null && other.Guid == Guid;
        public override bool Equals(object obj) => Equals(obj as DockablePaneId);
        public override int GetHashCode() => Guid.GetHashCode();
        public static bool operator ==(DockablePaneId a, DockablePaneId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(DockablePaneId a, DockablePaneId b) => !(a == b);
    }

    public interface IDockablePaneProvider
    {
        void SetupDockablePane(DockablePaneProviderData data);
    }

    public class DockablePaneProviderData
    {
        public System.Windows.FrameworkElement FrameworkElement { get; set; }
    }

    /// <summary>A registered pane. It is shown when registered; each change of its visibility raises
    /// DockableFrameVisibilityChanged, as Revit does. Having no screen, the host never asks the
    /// provider for its view.</summary>
    public class DockablePane
    {
        private readonly Host _host;
        private bool _shown = true;

        internal DockablePane(Host host, DockablePaneId id, string title, IDockablePaneProvider provider)
        {
            _host = host;
            Id = id;
            Title = title;
            Provider = provider;
        }

        public DockablePaneId Id { get; }
        public string Title { get; }
        public IDockablePaneProvider Provider { get; }

        public bool IsShown() => _shown;
        public void Show() => SetShown(true);
        public void Hide() => SetShown(false);

        private void SetShown(bool shown)
        {
            if (_shown == shown) return;
            _shown = shown;
            _host.VisibilityChanged?.Invoke(this, new DockableFrameVisibilityChangedEventArgs(Id, shown));
        }
    }

    public enum ContextualHelpType { Url, Chm, ContextId }

    public class ContextualHelp
    {
        public ContextualHelp(ContextualHelpType helpType, string helpPath)
        {
            HelpType = helpType;
            HelpPath = helpPath;
        }

        public ContextualHelpType HelpType { get; }
        public string HelpPath { get; }
    }

    public abstract class RibbonItemData
    {
        protected RibbonItemData(string name, string text) { Name = name; Text = text; }
        public string Name { get; }
        public string Text { get; set; }
        public Image LargeImage { get; set; }
        public Image Image { get; set; }
        public string ToolTip { get; set; }
    }

    public class PushButtonData : RibbonItemData
    {
        public PushButtonData(string name, string text, string assemblyName, string className) : base(name, text)
        {
            AssemblyName = assemblyName;
            ClassName = className;
        }

        public string AssemblyName { get; }
        public string ClassName { get; }
    }

    public class PulldownButtonData : RibbonItemData
    {
        public PulldownButtonData(string name, string text) : base(name, text) { }
    }

    public abstract class RibbonItem
    {
        private ContextualHelp _help;

        protected RibbonItem(RibbonItemData data)
        {
            Name = data.Name;
            ItemText = data.Text;
            LargeImage = data.LargeImage;
            Image = data.Image;
        }

        public string Name { get; }
        public string ItemText { get; set; }
        public Image LargeImage { get; set; }
        public Image Image { get; set; }
        public void SetContextualHelp(ContextualHelp help) => _help = help;
        public ContextualHelp GetContextualHelp() => _help;
    }

    public class PushButton : RibbonItem
    {
        public PushButton(PushButtonData data) : base(data) { ClassName = data.ClassName; }
        public string ClassName { get; }
    }

    public class PulldownButton : RibbonItem
    {
        private readonly List<PushButton> _entries = new List<PushButton>();

        public PulldownButton(PulldownButtonData data) : base(data) { }

        public PushButton AddPushButton(PushButtonData data)
        {
            var button = new PushButton(data);
            _entries.Add(button);
            return button;
        }

        public void AddSeparator() => _entries.Add(null);

        public IList<PushButton> GetItems() => _entries.Where(e => e != null).ToList();

        /// <summary>The buttons in order, with null where a separator stands.</summary>
        public IList<PushButton> GetItemsAndSeparators() => _entries.ToList();
    }

    public class RibbonPanel
    {
        private readonly List<RibbonItem> _items = new List<RibbonItem>();

        public RibbonPanel(string name) { Name = name; }

        public string Name { get; }

        public RibbonItem AddItem(RibbonItemData data)
        {
            // Builds only push and pulldown buttons and throws on any other item data, where Revit
            // also adds split buttons, combo boxes, text boxes and other items.
            RibbonItem item = data switch
            {
                PushButtonData push => new PushButton(push),
                PulldownButtonData pulldown => new PulldownButton(pulldown),
                _ => throw new ArgumentException("Unsupported item data.")
            };
            _items.Add(item);
            return item;
        }

        public IList<RibbonItem> GetItems() => _items.ToList();
    }
}

namespace Autodesk.Revit.UI.Events
{
    public class ViewActivatedEventArgs : EventArgs
    {
        public ViewActivatedEventArgs(Document document) { Document = document; }
        public Document Document { get; }
    }

    public class DockableFrameVisibilityChangedEventArgs : EventArgs
    {
        public DockableFrameVisibilityChangedEventArgs(DockablePaneId paneId, bool shown)
        {
            PaneId = paneId;
            DockableFrameShown = shown;
        }

        public DockablePaneId PaneId { get; }
        public bool DockableFrameShown { get; }
    }
}

namespace Autodesk.Revit.UI.Selection
{
    public enum ObjectType { Nothing, Element, Face, Edge, PointOnElement }

    public interface ISelectionFilter
    {
        bool AllowElement(Element elem);
        bool AllowReference(Reference reference, XYZ position);
    }

    public class Selection
    {
        private readonly Document _document;
        private List<ElementId> _ids = new List<ElementId>();

        public Selection(Document document) { _document = document; }

        /// <summary>What the user will pick, in order. A pick with nothing left here is the user
        /// pressing Esc.</summary>
        public Queue<Element> PlannedPicks { get; } = new Queue<Element>();

        public ICollection<ElementId> GetElementIds() => _ids.ToList();
        public void SetElementIds(ICollection<ElementId> ids) => _ids = ids.Distinct().ToList();

        public Reference PickObject(ObjectType objectType) => PickObject(objectType, null, null);

        /// <summary>
        /// objectType and statusPrompt are ignored here. Each pick gives a reference to the whole
        /// planned element and shows no prompt, where Revit shows the prompt and, for faces, edges
        /// or points, gives a reference to that part.
        /// </summary>
        public Reference PickObject(ObjectType objectType, ISelectionFilter filter, string statusPrompt)
        {
            while (PlannedPicks.Count > 0)
            {
                Element element = PlannedPicks.Dequeue();
                if (filter == null || filter.AllowElement(element))
                    return new Reference(element);
            }
            throw new Autodesk.Revit.Exceptions.OperationCanceledException("The user aborted the pick operation.");
        }
    }
}
