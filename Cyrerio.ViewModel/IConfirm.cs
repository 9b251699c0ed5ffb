/*
 * Exposes a RelayCommand that a confirm action can be bound to.
 */
using GalaSoft.MvvmLight.Command;

namespace Cyrerio.ViewModel
{
    public interface IConfirm
    {
        RelayCommand OnConfirmCommand { get; }
    }
}
