/*
 * Abstract base for apply-barcode messages: it holds the data and type, and makes each subclass
 * state its Dimension as a fixed value.
 */
using Cyrerio.Common.CommonEnum;

namespace Cyrerio.ViewModel.Message
{
    public abstract class BaseApplyBarcodeDataMessage : BaseMessage
    {
        public abstract BarcodeDimension Dimension { get; }
        public string Data { get; }
        public BarcodeType Type { get; }

        public BaseApplyBarcodeDataMessage(string data, BarcodeType type)
        {
            Data = data;
            Type = type;
        }
    }
}
