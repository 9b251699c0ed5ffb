/*
 * Plain message dialog view model; the one-argument constructor defaults to Confirm controls, and
 * the other lets the caller choose the control type.
 */
using GalaSoft.MvvmLight.Messaging;

namespace Cyrerio.ViewModel
{
    public class MessageWindowViewModel : BaseDialogWindowViewModel
    {
        public MessageWindowViewModel(IMessenger messenger) : base(messenger, DialogControlType.Confirm)
        {
        }

        public MessageWindowViewModel(IMessenger messenger, DialogControlType controlType) : base(messenger, controlType)
        {
        }
    }
}
