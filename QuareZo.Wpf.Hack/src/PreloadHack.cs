/*
 * Creates and discards one object of each listed type, so the runtime loads each type's assembly
 * when Load runs.
 */
using QuareZo.TreeListViewControl.TreeListViewCustom;
using QuareZo.HelpWindow.ToolTipModlessWindow;
using Microsoft.Xaml.Behaviors.Media;
using QuareZo.Wpf.Common;
using QuareZo.Wpf.Controls;
using QuareZo.Wpf.Extensions;
using QuareZo.Wpf.Styles;
using Xceed.Wpf.Toolkit;

namespace QuareZo.Wpf.Hack
{
	public static class PreloadHack
	{
		public static void Load ()
		{
			// Full namespaces are needed here because both imported namespaces define a
			// WpfStylesHack.
			new QuareZo.Wpf.Extensions.WpfStylesHack();
			new QuareZo.Wpf.Styles.WpfStylesHack();
			new QuareZo.Wpf.Controls.Hack();
			new QuareZo.Wpf.Common.Hack();
			new IntegerUpDown();
			new TextChangedBehavior();
			new HelpItem();
			new PlaySoundAction();
		}
	}
}
