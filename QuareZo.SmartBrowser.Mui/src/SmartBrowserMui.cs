/*
 * Forwards localized string lookups and control-text updates to Localization, with string lookups
 * tied to this assembly.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Ac.Mui;

namespace QuareZo.SmartBrowser.Mui
{
public static class SmartBrowserMui
{
	/// <summary>
	/// Not inlining this method keeps GetExecutingAssembly resolving to this assembly rather than
	/// to a caller's.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string GetString(string mlCode, string defaultValue = "")
	{
	    return Localization.GetString
	    (
		    Assembly.GetExecutingAssembly(), 
		    mlCode, 
		    defaultValue, 
		    default, 
		    false, 
		    false
		);
	}

	public static void SetControlsText(Control container)
	{
	    Localization.SetControlsText(container);
	}
}
}
