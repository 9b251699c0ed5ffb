/*
 * Message carrying a single lock flag; it does not derive from BaseMessage.
 */
namespace Cyrerio.ViewModel.Message
{
    public class ChangeIsLockedMessage
    {
        public bool IsLocked { get; }

        public ChangeIsLockedMessage(bool isLocked)
        {
            IsLocked = isLocked;
        }
    }
}
