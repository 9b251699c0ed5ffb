/*
 * Message carrying a HistoryType value for an undo or redo request.
 */
namespace Cyrerio.ViewModel.Message
{
    public class UndoRedoMessage : BaseMessage
    {
        public HistoryType Type { get; }

        public UndoRedoMessage(HistoryType type)
        {
            Type = type;
        }
    }
}
