// Stand-in for System.Windows.Interactivity (Blend SDK, not served here): only what this program calls.
using System.Collections.Specialized;

namespace System.Windows.Interactivity
{
    // XAML: <i:Interaction.Behaviors><uib:SomeBehavior/></i:Interaction.Behaviors>
    //       <i:Interaction.Triggers><i:EventTrigger EventName="Click"><uit:InvokeFilterCommandAction Command="{Binding X}"/></i:EventTrigger></i:Interaction.Triggers>
    // Only getters are public, so XAML adds to the collection created here; the DPs use other names so XAML never replaces it.
    public static class Interaction
    {
        private static readonly DependencyProperty BehaviorsProperty = DependencyProperty.RegisterAttached(
            "BehaviorList", typeof(BehaviorCollection), typeof(Interaction), new PropertyMetadata(null));

        private static readonly DependencyProperty TriggersProperty = DependencyProperty.RegisterAttached(
            "TriggerList", typeof(TriggerCollection), typeof(Interaction), new PropertyMetadata(null));

        public static BehaviorCollection GetBehaviors(DependencyObject obj) => GetOrCreate(obj, BehaviorsProperty, () => new BehaviorCollection(), (Behavior behavior) => behavior.Attach(obj));

        public static TriggerCollection GetTriggers(DependencyObject obj) => GetOrCreate(obj, TriggersProperty, () => new TriggerCollection(), (EventTrigger trigger) => trigger.Attach(obj));

        private static TCollection GetOrCreate<TCollection, TItem>(DependencyObject obj, DependencyProperty property, Func<TCollection> create, Action<TItem> attach)
            where TCollection : FreezableCollection<TItem>
            where TItem : DependencyObject
        {
            var collection = (TCollection)obj.GetValue(property);
            if (collection == null)
            {
                collection = create();
                AttachItems(collection, attach);
                obj.SetValue(property, collection);
            }

            return collection;
        }

        // Attaches the items already in the collection and each one added later (XAML only adds).
        internal static void AttachItems<TItem>(FreezableCollection<TItem> items, Action<TItem> attach)
            where TItem : DependencyObject
        {
            foreach (var item in items)
            {
                attach(item);
            }

            ((INotifyCollectionChanged)items).CollectionChanged += (sender, e) =>
            {
                foreach (TItem item in e.NewItems)
                {
                    attach(item);
                }
            };
        }
    }
}
