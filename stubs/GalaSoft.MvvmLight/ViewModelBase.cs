// Stand-in for MvvmLight (GalaSoft.MvvmLight, not served here): only the members this program calls.
using GalaSoft.MvvmLight.Messaging;

namespace GalaSoft.MvvmLight
{
    public interface ICleanup
    {
        void Cleanup();
    }

    public abstract class ViewModelBase : ObservableObject, ICleanup
    {
        private IMessenger _messengerInstance;

        protected ViewModelBase()
            : this(null)
        {
        }

        protected ViewModelBase(IMessenger messenger)
        {
            _messengerInstance = messenger;
        }

        // Null falls back to Messenger.Default, so every view model built with base(null) shares one messenger.
        public IMessenger MessengerInstance
        {
            get => _messengerInstance ?? Messenger.Default;
            protected set => _messengerInstance = value;
        }

        public virtual void Cleanup()
        {
            MessengerInstance.Unregister(this);
        }
    }
}
