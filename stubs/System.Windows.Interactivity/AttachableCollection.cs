// Stand-in for System.Windows.Interactivity (Blend SDK, not served here): only what this program calls.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace System.Windows.Interactivity
{
    public interface IAttachedObject
    {
        DependencyObject AssociatedObject { get; }

        void Attach(DependencyObject dependencyObject);

        void Detach();
    }

    // A Freezable collection (so items get the owner's inheritance context and XAML bindings on them work)
    // that attaches every item to the owner element and detaches removed ones.
    public abstract class AttachableCollection<T> : FreezableCollection<T>, IAttachedObject
        where T : DependencyObject, IAttachedObject
    {
        private List<T> _attached = new List<T>();

        protected AttachableCollection()
        {
            ((INotifyCollectionChanged)this).CollectionChanged += OnCollectionChanged;
        }

        public DependencyObject AssociatedObject { get; private set; }

        public void Attach(DependencyObject dependencyObject)
        {
            if (ReferenceEquals(dependencyObject, AssociatedObject))
            {
                return;
            }

            if (AssociatedObject != null)
            {
                throw new InvalidOperationException("This collection is already attached to another element.");
            }

            AssociatedObject = dependencyObject;
            Sync();
        }

        public void Detach()
        {
            foreach (var item in _attached)
            {
                item.Detach();
            }

            _attached.Clear();
            AssociatedObject = null;
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (AssociatedObject != null)
            {
                Sync();
            }
        }

        // Detaches items no longer in the collection, attaches new ones.
        private void Sync()
        {
            var current = this.ToList();

            foreach (var item in _attached.Where(item => !current.Contains(item)))
            {
                item.Detach();
            }

            foreach (var item in current.Where(item => !_attached.Contains(item)))
            {
                item.Attach(AssociatedObject);
            }

            _attached = current;
        }
    }

    public sealed class BehaviorCollection : AttachableCollection<Behavior>
    {
        protected override Freezable CreateInstanceCore() => new BehaviorCollection();
    }

    public sealed class TriggerCollection : AttachableCollection<TriggerBase>
    {
        protected override Freezable CreateInstanceCore() => new TriggerCollection();
    }

    public sealed class TriggerActionCollection : AttachableCollection<TriggerAction>
    {
        protected override Freezable CreateInstanceCore() => new TriggerActionCollection();
    }
}
