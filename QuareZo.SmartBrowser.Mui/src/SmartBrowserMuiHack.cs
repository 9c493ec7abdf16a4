/*
 * Declares a class whose only member is an empty parameterless constructor.
 */
namespace QuareZo.SmartBrowser.Mui
{
public class SmartBrowserMuiHack
{
	public SmartBrowserMuiHack()
	{
	}
}
}
