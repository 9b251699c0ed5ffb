/*
 * Abstract request base holding the sender's type; it does not extend BaseMessage.
 */
using System;

namespace Cyrerio.ViewModel.Message
{
    public abstract class RequestMessage
    {
        public RequestMessage(Type senderType)
        {
            SenderType = senderType;
        }

        public Type SenderType { get; }
    }
}
