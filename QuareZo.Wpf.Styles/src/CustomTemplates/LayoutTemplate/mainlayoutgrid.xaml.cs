/*
 * Code-behind for a WPF user control whose layout comes from its paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace QuareZo.Wpf.Styles.CustomTemplates.LayoutTemplate
{
    /// <summary>
    /// mainLayoutGrid.xaml 的交互逻辑
    /// </summary>
    public partial class MainLayoutGrid : UserControl
    {
        public MainLayoutGrid()
        {
            // Loads the XAML and builds the child elements; without this call the control renders
            // empty.
            InitializeComponent();
        }
    }
}
