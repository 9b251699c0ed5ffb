/*
 * Empty message; its type alone requests a canvas update.
 */
namespace Cyrerio.ViewModel.Message
{
    public class RequestCanvasUpdateMessage : BaseMessage
    {
        public RequestCanvasUpdateMessage()
        {
        }
    }
}
