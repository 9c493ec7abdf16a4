/*
 * Two preview key-down handlers pass the pressed key of whichever DataGrid raised the event to the
 * SelectRowByKeyPress extension, and discard any exception it throws so a key press never
 * propagates an error.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuareZo.Common.ExtensionMethods;

namespace QuareZo.BimTreeCore.UI.ParametersSelection
{
	public partial class SelectedParameterView
	{
		public SelectedParameterView() { InitializeComponent(); }
		private void AvailableParametersDatagrid_OnPreviewKeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				// A sender that is not a DataGrid falls through, and the key event is left
				// unhandled.
				if(sender is DataGrid dataGrid)
					dataGrid.SelectRowByKeyPress(e.Key);
			}
			catch(Exception exception) { }
		}
		private void SelectedParametersDatagrid_OnPreviewKeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				if(sender is DataGrid dataGrid)
					dataGrid.SelectRowByKeyPress(e.Key);
			}
			catch(Exception exception) { }
		}
	}
}
