/*
 * WPF user control code-behind whose constructor only loads the XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace QuareZo.BimTreeCore.UI.ParametersSelection
{
	public partial class AddRemoveItemsControlView : UserControl
	{
		public AddRemoveItemsControlView() { InitializeComponent(); }
	}
}
