/*
 * Tests the quick hide command and its dockable pane in a session that registers the pane. Each
 * Start of cQuickHide toggles the pane. Showing the pane rebuilds the provider's tree from the
 * model as it is now, and after hiding, GetInstance gives a new tree window. The tree groups
 * elements by category, then family, then type, and each node lists the ids below it. Shape writes
 * that tree as Name(ids)[children] so that it can be checked with one string compare.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using QuareZo.BimTreeCore.UI.QuickHide.Models;
using QuareZo.BimTreeCore.UI.QuickHide.Windows;
using QuareZo.Revit.SmartSelect.Commands;
using Xunit;

namespace QuareZo.Revit.SmartSelect.Tests
{
    public class QuickHideTests
    {
        /// <summary>An element with a type but no family, as a wall.</summary>
        private class Wall : Element
        {
            private readonly ElementType _type;
            public Wall(Document document, ElementType type) : base(document, type.Category) { _type = type; }
            public override ElementId GetTypeId() => _type.Id;
        }

        private static string Shape(IEnumerable<ElementTreeNode> nodes) => string.Join(" ", nodes.Select(n =>
            n.Name + "(" + string.Join(",", n.ElementIds) + ")" + (n.Children.Count > 0 ? "[" + Shape(n.Children) + "]" : "")));

        [Fact]
        public void SelectAndHideShowsTheTreeSelectsANodesElementsAndHidesThePane()
        {
            var session = new Session();
            Category furniture = session.Category("Furniture");
            FamilyInstance a = session.Instance(session.Type(furniture, "Chair", "Chair A"));
            FamilyInstance b = session.Instance(session.Type(furniture, "Chair", "Chair B"));
            FamilyInstance c = session.Instance(session.Type(furniture, "Desk", "Desk 1600"));
            var wall = new Wall(session.Document, new ElementType(session.Document, session.Category("Walls"), "Generic 200"));
            DockablePane pane = session.UiApp.GetDockablePane(QuickHideTreeWindow.PaneId);
            var provider = (QuickHideMainView)pane.Provider;
            var command = new cQuickHide { UiApp = session.UiApp };
            // The pane is shown when registered, so it is hidden first to make the first Start
            // show it.
            pane.Hide();

            Assert.Equal(Result.Succeeded, command.Start());
            Assert.True(pane.IsShown());
            Assert.Equal($"Furniture({a.Id},{b.Id},{c.Id})[Chair({a.Id},{b.Id})[Chair A({a.Id}) Chair B({b.Id})] " +
                $"Desk({c.Id})[Desk 1600({c.Id})]] Walls({wall.Id})[Generic 200({wall.Id})]", Shape(provider.Tree));

            QuickHideTreeWindow window = QuickHideTreeWindow.GetInstance();
            // Selecting the Chair family node selects both chairs.
            window.SelectElements(provider.Tree[0].Children[0]);
            Assert.Equal(Session.Ids(a, b), session.Selected());

            Assert.Equal(Result.Succeeded, command.Start());
            Assert.False(pane.IsShown());
            Assert.NotSame(window, QuickHideTreeWindow.GetInstance());

            // Shown again, the pane gets the tree of the model as it is now.
            FamilyInstance d = session.Instance(session.Type(session.Category("Doors"), "Door", "Door 900"));
            command.Start();
            Assert.True(pane.IsShown());
            // Furniture and Walls stay the first two top nodes, so the new Doors category is
            // checked after them.
            Assert.Equal($"Doors({d.Id})[Door({d.Id})[Door 900({d.Id})]]", Shape(provider.Tree.Skip(2)));
        }

        [Fact]
        public void OnlyTheFirstViewActivationHidesThePane()
        {
            var session = new Session();
            DockablePane pane = session.UiApp.GetDockablePane(QuickHideTreeWindow.PaneId);

            // The first view activation hides the pane; once the pane is shown again by hand, a
            // later activation leaves it shown.
            session.UiApp.ActivateView();
            Assert.False(pane.IsShown());
            pane.Show();
            session.UiApp.ActivateView();
            Assert.True(pane.IsShown());
        }
    }
}
