/*
 * Message carrying only the length of the changed barcode data, not the data itself.
 */
namespace Cyrerio.ViewModel.Message
{
    public class BarcodeDataChangedMessage : BaseMessage
    {
        public int DataLength { get; }

        public BarcodeDataChangedMessage(int dataLength)
        {
            DataLength = dataLength;
        }
    }
}
