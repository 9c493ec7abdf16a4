/*
 * Creates one throwaway object of each listed type, so their assemblies load ahead of time rather
 * than on first real use.
 */
namespace QuareZo.Wpf.Preload;

/// <summary>
/// Предзагрузка, чтобы уменьшить задержку
/// </summary>
public static class Preloader
{
    public static void Load()
    {
        // The new objects are discarded. Only the assembly loading and any static initialization
        // they trigger matter.
        new Extensions.WpfStylesPreload();
        new Styles.WpfStylesPreload();
        new Controls.Preload();
        new Common.Preload();
        new Ac.WpfControls.IntegerUpDown();
        new TreeListViewControl.TreeListViewCustom.TextChangedBehavior();
        new HelpWindow.ToolTipModlessWindow.HelpItem();
        new Microsoft.Xaml.Behaviors.Media.PlaySoundAction();
    }
}
