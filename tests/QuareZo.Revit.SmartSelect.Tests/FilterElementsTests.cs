/*
 * Tests the filter-elements command by running it through the session and driving the window it
 * opens. The constructor builds a chair and a table of the furniture category, a door, and a wall
 * made with no type, and it selects all four. Run polls every 100 ms for the first open form and
 * hands it to the test's action. The command call does not return until that action closes the
 * window with OK, Cancel or Close, so each action ends by closing it. Each test then checks the
 * Result and which elements stay selected.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using QuareZo.Revit.Extentions.Common.Controls;
using Xunit;

namespace QuareZo.Revit.SmartSelect.Tests
{
    public class FilterElementsTests
    {
        private readonly Session _session = new Session();
        private readonly FamilySymbol _chairA;
        private readonly Element _chair, _table, _door, _wall;
        /// <summary>
        /// The form found by the last run, kept so that a test can check what kind of window the
        /// command showed.
        /// </summary>
        private Form _shown;

        public FilterElementsTests()
        {
            Category furniture = _session.Category("Furniture");
            _chairA = _session.Type(furniture, "Chair", "Chair A");
            // The chair type gets a preview image and the wall gets none, so their tree tags
            // differ in NoImage.
            _chairA.PreviewImage = new Bitmap(8, 8);
            _chair = _session.Instance(_chairA);
            _table = _session.Instance(_session.Type(furniture, "Table", "Table A"));
            _door = _session.Instance(_session.Type(_session.Category("Doors"), "Door", "Single"));
            _wall = new Element(_session.Document, _session.Category("Walls"), "Basic Wall");
            _session.Select(_chair, _table, _door, _wall);
        }

        /// <summary>Runs the command; act gets the first window that it shows.</summary>
        private Result Run(Action<Form> act)
        {
            // A Windows Forms timer fires through the message loop of the open window, so it can
            // reach the window while the call below is still waiting. It keeps polling until a
            // form is open, then stops so that the action runs only once.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                _shown = Application.OpenForms.Cast<Form>().FirstOrDefault();
                if (_shown == null)
                    return;
                timer.Stop();
                act(_shown);
            };
            timer.Start();
            Result result = _session.RunProtected("cFilterElements");
            // Also stops the timer when the command returned before any tick found a form.
            timer.Stop();
            return result;
        }

        /// <summary>
        /// Flattens the tree depth first, with each node ahead of its children.
        /// </summary>
        private static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes) =>
            nodes.Cast<TreeNode>().SelectMany(n => Nodes(n.Nodes).Prepend(n));

        /// <summary>
        /// Single throws unless the form has exactly one tree view and exactly one node with that
        /// text, so a missing or repeated name fails the test.
        /// </summary>
        private static TreeNode Node(Form form, string text) =>
            Nodes(form.Controls.OfType<TreeView>().Single().Nodes).Single(n => n.Text == text);

        [Fact]
        public void OkKeepsOnlyTheElementsOfTheCheckedTypes()
        {
            TreeNodeTagInfo chairTag = null, wallTag = null;
            Result result = Run(form =>
            {
                chairTag = (TreeNodeTagInfo)Node(form, "Chair A").Tag;
                wallTag = (TreeNodeTagInfo)Node(form, "Basic Wall").Tag;
                // Unchecking the Chair A type and the whole Doors category drops the chair and the
                // door, and the table and the wall stay selected.
                Node(form, "Chair A").Checked = false;
                Node(form, "Doors").Checked = false;
                form.AcceptButton.PerformClick();
            });

            Assert.Equal(Result.Succeeded, result);
            Assert.Equal(Session.Ids(_table, _wall), _session.Selected());
            Assert.Equal(_chairA.Id, chairTag.TypeId);
            Assert.Equal(_chairA.Family.Id, chairTag.FamilyId);
            Assert.NotNull(chairTag.PreviewImage);
            Assert.False(chairTag.NoImage);
            Assert.True(wallTag.NoImage);
            Assert.Equal(_wall.Category.Id, wallTag.CategoryId);
        }

        [Fact]
        public void CancelKeepsTheSelection()
        {
            Result result = Run(form =>
            {
                // Furniture is unchecked, but Cancel must leave all four elements selected and
                // give Cancelled.
                Node(form, "Furniture").Checked = false;
                form.CancelButton.PerformClick();
            });

            Assert.Equal(Result.Cancelled, result);
            Assert.Equal(Session.Ids(_chair, _table, _door, _wall), _session.Selected());
        }

        [Fact]
        public void NothingSelectedShowsTheMessage()
        {
            // With the selection emptied, the command shows its message box instead of the filter
            // window, and closing that box gives Cancelled.
            _session.Select();

            Result result = Run(form => form.Close());

            Assert.Equal(Result.Cancelled, result);
            Assert.Equal("MessageBoxForm", _shown.GetType().Name);
            Assert.Empty(_session.Selected());
        }
    }
}
