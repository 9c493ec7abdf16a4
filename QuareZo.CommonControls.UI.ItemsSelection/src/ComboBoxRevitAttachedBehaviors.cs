/*
 * Lets XAML attach a command to any FrameworkElement that runs once, with the element as its
 * parameter, on the element's next Loaded event. Setting the property subscribes a handler that
 * removes itself after running.
 */
using QuareZo.Wpf.Extensions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace QuareZo.CommonControls.UI.ItemsSelection;

public static class ComboBoxRevitAttachedBehaviors
{
    #region LoadedCommand

    public static DependencyProperty LoadedCommandProperty = DependencyProperty.RegisterAttached(
        "LoadedCommand",
        typeof(ICommand),
        typeof(ComboBoxRevitAttachedBehaviors),
        new PropertyMetadata(null, OnLoadedCommandChanged));

    private static void OnLoadedCommandChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
    {
        // A null command or a non-FrameworkElement target subscribes nothing.
        if (depObj is FrameworkElement element && e.NewValue is ICommand command)
        {
            element.Loaded += OnElementLoaded(element, command);
        }
    }

    public static RoutedEventHandler OnElementLoaded(FrameworkElement frameworkElement, ICommand command)
    {
        // Assigned null first so the lambda can reference itself and unsubscribe after its first
        // run, so later Loaded events don't run the command again.
        RoutedEventHandler handler = null;
        handler = (o, args) =>
        {
            command.Execute(frameworkElement);
            frameworkElement.Loaded -= handler;
        };
        return handler;
    }

    public static ICommand GetLoadedCommand(DependencyObject depObj)
    {
        return (ICommand)depObj.GetValue(LoadedCommandProperty);
    }

    public static void SetLoadedCommand(DependencyObject depObj, ICommand value)
    {
        depObj.SetValue(LoadedCommandProperty, value);
    }
    #endregion
}
