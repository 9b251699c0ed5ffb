/*
 * Adds message text and a typed result to a window view model. A subclass reports the user's
 * choice through InvokeReturnButtonSelectedEvent, which stores it, notifies subscribers and closes
 * the window. ReturnButtonSelectedEventArgs carries that enum value to the handlers.
 */
using GalaSoft.MvvmLight.Messaging;
using System;

namespace Cyrerio.ViewModel
{
    public abstract class BaseMessageWindowViewModel<TReturnType> : BaseWindowViewModel where TReturnType : Enum
    {
        public event EventHandler<ReturnButtonSelectedEventArgs<TReturnType>> ReturnButtonSelected;
        private string _message;
        public BaseMessageWindowViewModel(IMessenger messenger) :
            base(messenger)
        {
        }


        public string Message
        {
            get => _message;
            set => Set(ref _message, value);
        }
        public TReturnType ReturnType { get; private set; }
        protected void InvokeReturnButtonSelectedEvent(TReturnType returnType)
        {
            // ReturnType is set before the event fires, so handlers and later readers see the same
            // value. Close comes last, so handlers run while the window is still open.
            ReturnType = returnType;
            ReturnButtonSelected?.Invoke(this, new ReturnButtonSelectedEventArgs<TReturnType>(returnType));
            Close();
        }

    }
    public class ReturnButtonSelectedEventArgs<TReturnType> : EventArgs where TReturnType : Enum
    {
        public TReturnType Return { get; }
        public ReturnButtonSelectedEventArgs(TReturnType returnType)
        {
            Return = returnType;
        }
    }
}
