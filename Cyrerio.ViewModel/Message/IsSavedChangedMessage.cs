/*
 * Message carrying the saved-state flag after it changes.
 */
namespace Cyrerio.ViewModel.Message
{
    public class IsSavedChangedMessage : BaseMessage
    {
        public bool IsSaved { get; }

        public IsSavedChangedMessage(bool isSaved)
        {
            IsSaved = isSaved;
        }
    }
}
