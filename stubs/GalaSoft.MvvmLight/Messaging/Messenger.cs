// Stand-in for MvvmLight (GalaSoft.MvvmLight, not served here): only the members this program calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalaSoft.MvvmLight.Messaging
{
    /// <summary>
    /// This stub's IMessenger has only these three members; MvvmLight's also has overloads with a
    /// token or for derived messages, and an Unregister for one message type.
    /// </summary>
    public interface IMessenger
    {
        void Register<TMessage>(object recipient, Action<TMessage> action);

        void Send<TMessage>(TMessage message);

        void Unregister(object recipient);
    }

    // Delivers a message to the actions registered for exactly TMessage (no derived-type delivery).
    // Holds strong references; recipients leave through Unregister / ViewModelBase.Cleanup.
    public class Messenger : IMessenger
    {
        private static readonly object DefaultLock = new object();
        private static Messenger _default;

        private readonly object _lock = new object();
        private readonly Dictionary<Type, List<Registration>> _registrations = new Dictionary<Type, List<Registration>>();

        public static Messenger Default
        {
            get
            {
                lock (DefaultLock)
                {
                    return _default ?? (_default = new Messenger());
                }
            }
        }

        public void Register<TMessage>(object recipient, Action<TMessage> action)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            lock (_lock)
            {
                if (!_registrations.TryGetValue(typeof(TMessage), out var list))
                {
                    list = new List<Registration>();
                    _registrations[typeof(TMessage)] = list;
                }

                list.Add(new Registration(recipient, action));
            }
        }

        public void Send<TMessage>(TMessage message)
        {
            Registration[] snapshot;
            lock (_lock)
            {
                if (!_registrations.TryGetValue(typeof(TMessage), out var list))
                {
                    return;
                }

                snapshot = list.ToArray();
            }

            foreach (var registration in snapshot)
            {
                // Skip recipients unregistered by an earlier handler of this same Send.
                if (!registration.IsRemoved)
                {
                    ((Action<TMessage>)registration.Action)(message);
                }
            }
        }

        public void Unregister(object recipient)
        {
            if (recipient == null)
            {
                return;
            }

            lock (_lock)
            {
                foreach (var list in _registrations.Values)
                {
                    foreach (var registration in list.Where(r => ReferenceEquals(r.Recipient, recipient)))
                    {
                        registration.IsRemoved = true;
                    }

                    list.RemoveAll(r => r.IsRemoved);
                }
            }
        }

        private sealed class Registration
        {
            public Registration(object recipient, Delegate action)
            {
                Recipient = recipient;
                Action = action;
            }

            public object Recipient { get; }

            public Delegate Action { get; }

            public volatile bool IsRemoved;
        }
    }
}
