/*
 * Message reporting a barcode container layer update, carrying one BarcodeType set at
 * construction.
 */
using Cyrerio.Common.CommonEnum;

namespace Cyrerio.ViewModel.Message
{
    public class BarcodeContainerLayerUpdatedMessage : BaseMessage
    {
        public BarcodeType Type { get; }

        public BarcodeContainerLayerUpdatedMessage(BarcodeType type)
        {
            Type = type;
        }
    }
}
