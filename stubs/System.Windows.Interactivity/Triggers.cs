// Stand-in for System.Windows.Interactivity (Blend SDK, not served here): only what this program calls.
using System.Reflection;
using System.Windows.Markup;
using System.Windows.Media.Animation;

namespace System.Windows.Interactivity
{
    public abstract class TriggerAction : Animatable
    {
        protected DependencyObject AssociatedObject { get; private set; }

        internal void Attach(DependencyObject dependencyObject)
        {
            WritePreamble();
            AssociatedObject = dependencyObject;
            WritePostscript();
        }

        protected internal abstract void Invoke(object parameter);
    }

    // Fires its actions, with the event args as parameter, when the named CLR event of the owner element is raised.
    [ContentProperty("Actions")]
    public sealed class EventTrigger : Animatable
    {
        private static readonly DependencyPropertyKey ActionsPropertyKey = DependencyProperty.RegisterReadOnly(
            "Actions", typeof(TriggerActionCollection), typeof(EventTrigger), new PropertyMetadata(null));

        public static readonly DependencyProperty EventNameProperty = DependencyProperty.Register(
            nameof(EventName), typeof(string), typeof(EventTrigger));

        private static readonly MethodInfo HandlerMethod = typeof(EventTrigger).GetMethod(nameof(OnEvent), BindingFlags.Instance | BindingFlags.NonPublic);

        public EventTrigger()
        {
            // Stored as a DP value so the actions inherit this trigger's inheritance context (bindings work).
            SetValue(ActionsPropertyKey, new TriggerActionCollection());
        }

        public TriggerActionCollection Actions => (TriggerActionCollection)GetValue(ActionsPropertyKey.DependencyProperty);

        public string EventName
        {
            get => (string)GetValue(EventNameProperty);
            set => SetValue(EventNameProperty, value);
        }

        internal void Attach(DependencyObject dependencyObject)
        {
            Interaction.AttachItems(Actions, (TriggerAction action) => action.Attach(dependencyObject));

            var eventInfo = dependencyObject.GetType().GetEvent(EventName)
                ?? throw new ArgumentException($"{dependencyObject.GetType().Name} has no public event named '{EventName}'.");
            eventInfo.AddEventHandler(dependencyObject, Delegate.CreateDelegate(eventInfo.EventHandlerType, this, HandlerMethod));
        }

        protected override Freezable CreateInstanceCore() => new EventTrigger();

        // Bound to any (object, XxxEventArgs) event delegate through parameter contravariance.
        private void OnEvent(object sender, EventArgs e)
        {
            foreach (var action in Actions)
            {
                action.Invoke(e);
            }
        }
    }

    public sealed class TriggerCollection : FreezableCollection<EventTrigger>
    {
        protected override Freezable CreateInstanceCore() => new TriggerCollection();
    }

    public sealed class TriggerActionCollection : FreezableCollection<TriggerAction>
    {
        protected override Freezable CreateInstanceCore() => new TriggerActionCollection();
    }
}
