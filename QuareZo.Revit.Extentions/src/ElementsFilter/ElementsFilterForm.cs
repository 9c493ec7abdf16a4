/*
 * A dialog that lists the given elements in a checkable tree of category, family and type, with
 * every node checked at the start. Checking or unchecking a node passes its state down to its
 * children. AddNodes builds the tree and records, for each element, the leaf node that decides
 * whether CheckedElements returns it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Ac.Mui;
using Autodesk.Revit.DB;
using QuareZo.Revit.Extentions.Common.Controls;

namespace QuareZo.Revit.Extentions.ElementsFilter
{
    internal class ElementsFilterForm : Form
    {
        private readonly TreeView _tree = new TreeView { Dock = DockStyle.Fill, CheckBoxes = true };
        /// <summary>
        /// Maps each element to its leaf node; elements of the same type share one leaf.
        /// </summary>
        private readonly Dictionary<Element, TreeNode> _typeNodes;

        public ElementsFilterForm(IEnumerable<Element> elements)
        {
            Text = Localization.GetString("commandFilterElements", "Filter Elements");
            Size = new Size(400, 500);
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;

            var ok = new Button { Text = Localization.GetString("buttonOk", "OK"), DialogResult = DialogResult.OK };
            var cancel = new Button { Text = Localization.GetString("buttonCancel", "Cancel"), DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(_tree);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;

            _typeNodes = AddNodes(_tree.Nodes, elements);
            _tree.ExpandAll();
            // Setting child.Checked raises AfterCheck again for that child, so the state spreads
            // down through every level; a parent is not updated when a child changes.
            _tree.AfterCheck += (s, e) =>
            {
                foreach (TreeNode child in e.Node.Nodes)
                    child.Checked = e.Node.Checked;
            };
        }

        /// <summary>
        /// An element is returned when its own leaf is checked, whatever the state of the category
        /// or family above it.
        /// </summary>
        public List<Element> CheckedElements() => _typeNodes.Where(p => p.Value.Checked).Select(p => p.Key).ToList();

        /// <summary>
        /// Adds a checked node per category, under it one per family (family instances only) and
        /// under that one per type, named by the type, or by the element when it has none. Gives
        /// each element's type node.
        /// </summary>
        internal static Dictionary<Element, TreeNode> AddNodes(TreeNodeCollection nodes, IEnumerable<Element> elements)
        {
            var typeNodes = new Dictionary<Element, TreeNode>();
            foreach (Element element in elements)
            {
                Category category = element.Category;
                Family family = (element as FamilyInstance)?.Symbol.Family;
                ElementType type = element.Document.GetElement(element.GetTypeId()) as ElementType;

                // Child reuses a node with the same text, so elements of one category gather under
                // one node; the tag factory only runs when a new node is made.
                TreeNode node = Child(nodes, category.Name, () => new TreeNodeTagInfo(category.Id, null, null));
                if (family != null)
                    node = Child(node.Nodes, family.Name, () => new TreeNodeTagInfo(category.Id, family.Id, null, null));
                // Nodes are matched by text alone, so two elements whose type names match under
                // the same parent share one leaf; an element with no ElementType is listed by its
                // own name.
                typeNodes[element] = Child(node.Nodes, type?.Name ?? element.Name,
                    () => new TreeNodeTagInfo(category.Id, family?.Id, type?.Id, type?.GetPreviewImage(new Size(32, 32))));
            }
            return typeNodes;
        }

        private static TreeNode Child(TreeNodeCollection nodes, string text, Func<TreeNodeTagInfo> tag)
        {
            TreeNode node = nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == text);
            if (node != null)
                return node;
            TreeNodeTagInfo info = tag();
            // NoImage follows whether the tag got a preview image.
            info.NoImage = info.PreviewImage == null;
            node = new TreeNode(text) { Tag = info, Checked = true };
            nodes.Add(node);
            return node;
        }
    }
}
