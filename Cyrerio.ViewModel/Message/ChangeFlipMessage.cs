/*
 * Message with two flags for which axes to flip; each flag is independent, so both, one or neither
 * can be set.
 */
namespace Cyrerio.ViewModel.Message
{
    public class ChangeFlipMessage
    {
        public bool ChangeVerticalFlip { get; }
        public bool ChangeHorizontalFlip { get; }

        public ChangeFlipMessage(bool changeVerticalFlip, bool changeHorizontalFlip)
        {
            ChangeVerticalFlip = changeVerticalFlip;
            ChangeHorizontalFlip = changeHorizontalFlip;
        }
    }
}
