/*
 * Direction of a swap: forward or backward.
 */
namespace Cyrerio.ViewModel
{
    public enum SwapType
    {
        Forward,
        Backward
    }
}
