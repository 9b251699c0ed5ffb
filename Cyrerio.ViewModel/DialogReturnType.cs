/*
 * Result a dialog gives back: confirmed or cancelled.
 */
namespace Cyrerio.ViewModel
{
    public enum DialogReturnType
    {
        Confirm,
        Cancel,
    }
}
