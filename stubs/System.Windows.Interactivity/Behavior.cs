// Stand-in for System.Windows.Interactivity (Blend SDK, not served here): only what this program calls.
using System.Windows.Media.Animation;

namespace System.Windows.Interactivity
{
    // Animatable (a Freezable) so bindings on the behavior's dependency properties resolve against the owner's DataContext.
    public abstract class Behavior : Animatable
    {
        protected DependencyObject AssociatedObject { get; private set; }

        /// <summary>
        /// Unlike the Blend SDK, attaching twice or to an object not of type T throws nothing here.
        /// </summary>
        internal void Attach(DependencyObject dependencyObject)
        {
            WritePreamble();
            AssociatedObject = dependencyObject;
            WritePostscript();
            OnAttached();
        }

        protected virtual void OnAttached()
        {
        }

        // Cyrerio.UiModule's behaviors override it; nothing calls it, as no behavior is ever detached (the collections only grow).
        protected virtual void OnDetaching()
        {
        }

        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }

    public abstract class Behavior<T> : Behavior
        where T : DependencyObject
    {
        protected new T AssociatedObject => (T)base.AssociatedObject;
    }

    public sealed class BehaviorCollection : FreezableCollection<Behavior>
    {
        protected override Freezable CreateInstanceCore() => new BehaviorCollection();
    }
}
