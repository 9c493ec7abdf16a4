namespace QuareZo.Wpf.Extensions
{
    /// <summary>
    /// Holds no state; creating one loads the assembly that holds it.
    /// </summary>
    public class WpfStylesPreload
    {
    }
}

namespace QuareZo.TreeListViewControl
{
    /// <summary>
    /// Holds no state; creating one loads the assembly that holds it.
    /// </summary>
    public class TreeListViewControlHack
    {
    }
}
