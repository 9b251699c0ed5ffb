/*
 * Abstract BaseMessage subclass recording the type a response is meant for.
 */
using System;

namespace Cyrerio.ViewModel.Message
{
    public abstract class ResponseMessage : BaseMessage
    {
        public ResponseMessage(Type targetType)
        {
            TargetType = targetType;
        }

        public Type TargetType { get; }
    }
}
