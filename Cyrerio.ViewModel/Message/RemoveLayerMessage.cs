/*
 * Empty message; the type alone carries the request, with no layer identified.
 */
namespace Cyrerio.ViewModel.Message
{
    public class RemoveLayerMessage : BaseMessage
    {
        public RemoveLayerMessage()
        {
        }
    }
}
