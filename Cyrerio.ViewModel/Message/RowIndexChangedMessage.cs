/*
 * Message carrying a single row index, set once at construction.
 */
namespace Cyrerio.ViewModel.Message
{
    public class RowIndexChangedMessage : BaseMessage
    {
        public RowIndexChangedMessage(int rowIndex)
        {
            RowIndex = rowIndex;
        }

        public int RowIndex { get; }
    }
}
