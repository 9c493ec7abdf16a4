using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace QuareZo.BimTreeCore.UI.QuickHide.Models
{
    /// <summary>
    /// A node of the Select &amp; Hide tree (a category, a family or a type) with the ids of all the
    /// elements under it.
    /// </summary>
    public class ElementTreeNode
    {
        public ElementTreeNode(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public List<ElementId> ElementIds { get; } = new List<ElementId>();

        public List<ElementTreeNode> Children { get; } = new List<ElementTreeNode>();

        /// <summary>
        /// Adds the element's id to the child of that name, made when missing, and returns the child.
        /// </summary>
        public ElementTreeNode Add(string name, ElementId id)
        {
            ElementTreeNode child = Children.Find(c => c.Name == name);
            if (child == null)
                Children.Add(child = new ElementTreeNode(name));
            child.ElementIds.Add(id);
            return child;
        }
    }
}
