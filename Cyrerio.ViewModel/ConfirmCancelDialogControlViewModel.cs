/*
 * Button panel for the ConfirmCancel dialog type. Its two commands broadcast a DialogReturnMessage
 * carrying Confirm or Cancel, which the hosting dialog window turns into its result before
 * closing.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Define;

namespace Cyrerio.ViewModel
{
    public class ConfirmCancelDialogControlViewModel : BaseDialogControlViewModel, IConfirm, ICancel
    {
        public ConfirmCancelDialogControlViewModel(IMessenger messenger) : base(messenger,
            DialogControlType.ConfirmCancel)
        {
        }

        public RelayCommand OnConfirmCommand
        {
            get => new RelayCommand(() =>
            {
                OnSendDialogReturnMessage(DialogReturnType.Confirm);
            });
        }
        public RelayCommand OnCancelCommand
        {
            get => new RelayCommand(() =>
            {
                OnSendDialogReturnMessage(DialogReturnType.Cancel);
            });
        }
    }
}
