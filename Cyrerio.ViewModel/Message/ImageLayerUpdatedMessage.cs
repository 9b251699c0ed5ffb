/*
 * Message reporting an image layer update, carrying only whether crop mode is enabled.
 */
namespace Cyrerio.ViewModel.Message
{
    public class ImageLayerUpdatedMessage
    {
        public bool IsCropModeEnabled { get; }

        public ImageLayerUpdatedMessage(bool isCropModeEnabled)
        {
            IsCropModeEnabled = isCropModeEnabled;
        }
    }
}
