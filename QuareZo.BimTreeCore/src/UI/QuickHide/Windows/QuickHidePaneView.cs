/*
 * Builds the docked pane's WPF tree from the provider's node list and rebuilds it whole each time
 * the provider raises TreeChanged. Choosing a node hands it to the Select & Hide window, which
 * selects that node's elements in the model.
 */
using System.Windows.Controls;
using QuareZo.BimTreeCore.UI.Model;
using QuareZo.BimTreeCore.UI.QuickHide.Models;

namespace QuareZo.BimTreeCore.UI.QuickHide.Windows
{
    /// <summary>
    /// The pane's WPF view: NavigationTreeView filled with the provider's tree, again each time the
    /// tree changes. Choosing a node selects its elements.
    /// </summary>
    internal static class QuickHidePaneView
    {
        public static NavigationTreeView Create(QuickHideMainView provider)
        {
            var view = new NavigationTreeView();
            TreeView tree = view.ElementFilterTreeView;
            void Fill()
            {
                // Clearing first makes each refill replace the items instead of adding to them.
                tree.Items.Clear();
                foreach (ElementTreeNode node in provider.Tree)
                    tree.Items.Add(Item(node));
            }
            Fill();
            provider.TreeChanged += Fill;
            tree.SelectedItemChanged += (s, e) =>
            {
                // A cleared selection (NewValue null) or an item with no ElementTreeNode tag is
                // ignored.
                if ((e.NewValue as TreeViewItem)?.Tag is ElementTreeNode node)
                    QuickHideTreeWindow.GetInstance().SelectElements(node);
            };
            return view;
        }

        private static TreeViewItem Item(ElementTreeNode node)
        {
            var item = new TreeViewItem { Header = node.Name, Tag = node };
            foreach (ElementTreeNode child in node.Children)
                item.Items.Add(Item(child));
            return item;
        }
    }
}
