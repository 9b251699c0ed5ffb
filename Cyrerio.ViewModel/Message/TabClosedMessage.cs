/*
 * Message identifying a closed tab by Guid; it does not extend BaseMessage.
 */
using System;

namespace Cyrerio.ViewModel.Message
{
    public class TabClosedMessage
    {
        public TabClosedMessage(Guid id)
        {
            Id = id;
        }

        public Guid Id { get; }
    }
}
