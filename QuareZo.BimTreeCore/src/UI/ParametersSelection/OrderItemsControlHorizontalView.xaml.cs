/*
 * WPF user control code-behind; the constructor only builds the XAML-defined content, nothing
 * more.
 */
using System.Windows;
using System.Windows.Controls;

namespace QuareZo.BimTreeCore.UI.ParametersSelection
{
	public partial class OrderItemsControlHorizontalView : UserControl
	{
		public OrderItemsControlHorizontalView() { InitializeComponent(); }
	}
}
