/*
 * Empty message; its type alone carries a save request.
 */
namespace Cyrerio.ViewModel.Message
{
    public class SaveRequestMessage : BaseMessage
    {
        public SaveRequestMessage()
        {
        }
    }
}
