/*
 * Message identifying the selected tab by its Guid.
 */
using System;

namespace Cyrerio.ViewModel.Message
{
    public class TabSelectedMessage : BaseMessage
    {
        public Guid Id { get; }

        public TabSelectedMessage(Guid id)
        {
            Id = id;
        }
    }
}
