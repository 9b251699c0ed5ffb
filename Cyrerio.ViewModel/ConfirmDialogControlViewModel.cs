/*
 * Single-button panel for the Confirm dialog type. Its command broadcasts a Confirm
 * DialogReturnMessage, which the hosting dialog window turns into its result.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Define;

namespace Cyrerio.ViewModel
{
    public class ConfirmDialogControlViewModel : BaseDialogControlViewModel, IConfirm
    {
        public ConfirmDialogControlViewModel(IMessenger messenger) : base(messenger,
            DialogControlType.Confirm)
        {
        }

        public RelayCommand OnConfirmCommand
        {
            get => new RelayCommand(() =>
            {
                OnSendDialogReturnMessage(DialogReturnType.Confirm);
            });
        }
    }
}
