/*
 * Message tying a column index to a layer identified by hash code, passed to BaseLayerMessage.
 */
namespace Cyrerio.ViewModel.Message
{
    public class DragAndDropExcelDataMessage : BaseLayerMessage
    {
        public DragAndDropExcelDataMessage(int layerHashCode, int columnIndex) : base(layerHashCode)
        {
            ColumnIndex = columnIndex;
        }

        public int ColumnIndex { get; }
    }
}
