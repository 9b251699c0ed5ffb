/*
 * Message carrying a SwapType that says how layers should be swapped.
 */
namespace Cyrerio.ViewModel.Message
{
    public class SwapLayerMessage
    {
        public SwapType SwapType { get; }

        public SwapLayerMessage(SwapType swapType)
        {
            SwapType = swapType;
        }
    }
}
