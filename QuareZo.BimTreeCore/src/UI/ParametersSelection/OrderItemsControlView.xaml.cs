/*
 * WPF user control code-behind holding no logic beyond loading its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace QuareZo.BimTreeCore.UI.ParametersSelection
{
	public partial class OrderItemsControlView : UserControl
	{
		public OrderItemsControlView() { InitializeComponent(); }
	}
}
