/*
 * Message carrying the new caption-visibility flag; it is not a BaseMessage subclass.
 */
namespace Cyrerio.ViewModel.Message
{
    public class IsCaptionVisibleChangedMessage
    {
        public bool IsCaptionVisible { get; }

        public IsCaptionVisibleChangedMessage(bool isCaptionVisible)
        {
            IsCaptionVisible = isCaptionVisible;
        }
    }
}
