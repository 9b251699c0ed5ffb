/*
 * Base for the view models here. It passes the messenger to MVVM Light and lets subclasses
 * register messages during construction. It also offers property setters with an optional
 * after-change hook and a way to refresh every public property.
 */
using System;
using System.Runtime.CompilerServices;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;

namespace Cyrerio.ViewModel
{
    public abstract class BaseViewModel : ViewModelBase
    {
        public BaseViewModel(IMessenger messenger)
            : base(messenger)
        {
            if (messenger != null)
            {
                // This virtual call runs inside the base constructor, before derived fields and
                // constructor bodies are set up, so overrides should only register handlers.
                this.OnRegisterMessage(messenger);
            }
        }

        public virtual Guid Token { get; protected set; }

        protected void SetProperty<T>(ref T field, T newValue, Action afterAction, [CallerMemberName] string propertyName = null)
        {
            // A change is judged by hash code, with null on either side giving null; for a bool,
            // going from false to true compares 0 with 1 and counts as a change.
            var isChanged = field?.GetHashCode() != newValue?.GetHashCode();

            this.Set(ref field, newValue, propertyName);

            if (isChanged)
            {
                afterAction();
            }
        }

        protected void SetProperty<T>(ref T field, T newValue, [CallerMemberName] string propertyName = null)
        {
            // Always raises PropertyChanged, even when the new value equals the old one.
            field = newValue;
            this.RaisePropertyChanged(propertyName);
        }

        protected void RaiseAllPropertyChanged()
        {
            var properties = this.GetType().GetProperties();

            foreach (var item in properties)
            {
                this.RaisePropertyChanged(item.Name);
            }
        }

        protected virtual void OnRegisterMessage(IMessenger messenger)
        {
        }
    }
}
