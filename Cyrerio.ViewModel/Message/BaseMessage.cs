/*
 * Abstract root for messages; SenderHashCode stays 0 unless the int constructor is used.
 */
namespace Cyrerio.ViewModel.Message
{
    public abstract class BaseMessage
    {
        public BaseMessage()
        {
        }

        public BaseMessage(int senderHashCode)
        {
            SenderHashCode = senderHashCode;
        }

        public int SenderHashCode { get; }
    }
}
