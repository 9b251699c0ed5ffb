/*
 * Message carrying a memo's name before and after a rename, both fixed at construction.
 */
namespace Cyrerio.ViewModel.Message
{
    public class RenamedMemoMessage : BaseMessage
    {
        public RenamedMemoMessage(string oldName, string newName)
        {
            OldName = oldName;
            NewName = newName;
        }

        public string OldName { get; }

        public string NewName { get; }
    }
}
