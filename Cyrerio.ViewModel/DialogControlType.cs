/*
 * Which buttons a dialog shows: confirm only, or confirm and cancel.
 */
namespace Cyrerio.ViewModel
{
    public enum DialogControlType
    {
        Confirm,
        ConfirmCancel,
    }
}
