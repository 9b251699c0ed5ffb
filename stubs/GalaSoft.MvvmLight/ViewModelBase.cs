// Stand-in for MvvmLight (GalaSoft.MvvmLight, not served here): only the members this program calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using GalaSoft.MvvmLight.Messaging;

namespace GalaSoft.MvvmLight
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        private readonly IMessenger _messengerInstance;

        protected ViewModelBase(IMessenger messenger)
        {
            _messengerInstance = messenger;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        // Null falls back to Messenger.Default, so every view model built with base(null) shares one messenger.
        public IMessenger MessengerInstance => _messengerInstance ?? Messenger.Default;

        public void Cleanup()
        {
            MessengerInstance.Unregister(this);
        }

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            RaisePropertyChanged(((MemberExpression)propertyExpression.Body).Member.Name);
        }

        /// <summary>
        /// Returns nothing in this stub, unlike MvvmLight, whose Set returns true when it stored a
        /// new value and false otherwise.
        /// </summary>
        protected void Set<T>(ref T field, T newValue, [CallerMemberName] string propertyName = null)
        {
            if (!EqualityComparer<T>.Default.Equals(field, newValue))
            {
                field = newValue;
                RaisePropertyChanged(propertyName);
            }
        }
    }
}
