/*
 * A WPF user control with no behavior beyond its XAML markup.
 */
using System.Windows.Controls;

namespace QuareZo.BimTreeCore.UI.Model;

public partial class NavigationTreeView : UserControl
{
    public NavigationTreeView()
    {
        // Named XAML elements stay null until this runs.
        InitializeComponent();
    }
}
