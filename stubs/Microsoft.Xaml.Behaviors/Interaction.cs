// Stand-in for Microsoft.Xaml.Behaviors.Wpf: only what NavigationTreeView.xaml names, the attached
// Interaction.Triggers collection and an EventTrigger with its EventName. The XAML gives the trigger
// no actions, so there is nothing for it to run.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/xaml/behaviors", "Microsoft.Xaml.Behaviors")]

namespace Microsoft.Xaml.Behaviors
{
    public class EventTrigger : DependencyObject
    {
        public string EventName { get; set; }
    }

    public class TriggerCollection : Collection<EventTrigger>
    {
    }

    public static class Interaction
    {
        public static readonly DependencyProperty TriggersProperty = DependencyProperty.RegisterAttached(
            "ShadowTriggers", typeof(TriggerCollection), typeof(Interaction), new PropertyMetadata(null));

        public static TriggerCollection GetTriggers(DependencyObject obj)
        {
            var triggers = (TriggerCollection)obj.GetValue(TriggersProperty);
            if (triggers == null)
            {
                triggers = new TriggerCollection();
                obj.SetValue(TriggersProperty, triggers);
            }
            return triggers;
        }
    }
}
