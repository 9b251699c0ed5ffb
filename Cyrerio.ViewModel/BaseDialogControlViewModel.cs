/*
 * Base for dialog button panels tagged with a DialogControlType. A subclass reports a pressed
 * button by broadcasting a DialogReturnMessage on the shared messenger.
 */
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Define;
using Cyrerio.ViewModel.Message;

namespace Cyrerio.ViewModel
{
    public class BaseDialogControlViewModel : BaseMenuViewModel<DialogControlType>
    {
        public BaseDialogControlViewModel(IMessenger messenger, DialogControlType controlType) : base(messenger, controlType)
        {
        }

        protected void OnSendDialogReturnMessage(DialogReturnType returnType)
        {
            MessengerInstance.Send(new DialogReturnMessage(returnType));
        }
    }
}
