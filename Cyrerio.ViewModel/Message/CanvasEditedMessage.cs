/*
 * Message reporting that a canvas was edited, identified by its Guid.
 */
using System;

namespace Cyrerio.ViewModel.Message
{
    public class CanvasEditedMessage : BaseMessage
    {
        public Guid Id { get; }

        public CanvasEditedMessage(Guid id)
        {
            Id = id;
        }
    }
}
