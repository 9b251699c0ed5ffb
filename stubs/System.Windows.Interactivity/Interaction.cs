// Stand-in for System.Windows.Interactivity (Blend SDK, not served here): only what this program calls.
namespace System.Windows.Interactivity
{
    // XAML: <i:Interaction.Behaviors><local:SomeBehavior/></i:Interaction.Behaviors>
    //       <i:Interaction.Triggers><i:EventTrigger EventName="Loaded"><i:InvokeCommandAction Command="{Binding X}"/></i:EventTrigger></i:Interaction.Triggers>
    // Only getters are public, so XAML adds to the collection created here; the DPs use other names so XAML never replaces it.
    public static class Interaction
    {
        private static readonly DependencyProperty BehaviorsProperty = DependencyProperty.RegisterAttached(
            "ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction), new PropertyMetadata(null, OnCollectionChanged));

        private static readonly DependencyProperty TriggersProperty = DependencyProperty.RegisterAttached(
            "ShadowTriggers", typeof(TriggerCollection), typeof(Interaction), new PropertyMetadata(null, OnCollectionChanged));

        public static BehaviorCollection GetBehaviors(DependencyObject obj) => GetOrCreate(obj, BehaviorsProperty, () => new BehaviorCollection());

        public static TriggerCollection GetTriggers(DependencyObject obj) => GetOrCreate(obj, TriggersProperty, () => new TriggerCollection());

        private static T GetOrCreate<T>(DependencyObject obj, DependencyProperty property, Func<T> create)
            where T : class
        {
            if (obj == null)
            {
                throw new ArgumentNullException(nameof(obj));
            }

            var collection = obj.GetValue(property) as T;
            if (collection == null)
            {
                collection = create();
                obj.SetValue(property, collection);
            }

            return collection;
        }

        private static void OnCollectionChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            (e.OldValue as IAttachedObject)?.Detach();
            (e.NewValue as IAttachedObject)?.Attach(obj);
        }
    }
}
