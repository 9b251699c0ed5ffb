/*
 * Exposes a RelayCommand that a cancel action can be bound to.
 */
using GalaSoft.MvvmLight.Command;

namespace Cyrerio.ViewModel
{
    public interface ICancel
    {
        RelayCommand OnCancelCommand { get; }
    }
}
