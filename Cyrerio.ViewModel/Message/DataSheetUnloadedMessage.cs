/*
 * Payload-free message; its type alone carries the meaning.
 */
namespace Cyrerio.ViewModel.Message
{
    public class DataSheetUnloadedMessage : BaseMessage
    {
    }
}
