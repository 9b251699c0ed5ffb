/*
 * Message that carries one ICommand, set at construction, for a receiver to add to its history.
 */
using Cyrerio.ViewModel.Common;

namespace Cyrerio.ViewModel.Message
{
    public class AddHistoryMessage : BaseMessage
    {
        public ICommand Command { get; }

        public AddHistoryMessage(ICommand command)
        {
            Command = command;
        }
    }
}
