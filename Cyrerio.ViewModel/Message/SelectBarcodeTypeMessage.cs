/*
 * Message pairing a BarcodeType with a BarcodeDimension; unlike BarcodeTypeSelectedMessage, it
 * does not derive from BaseMessage.
 */
using Cyrerio.Common.CommonEnum;

namespace Cyrerio.ViewModel.Message
{
    public class SelectBarcodeTypeMessage
    {
        public BarcodeType Type { get; }
        public BarcodeDimension Dimension { get; }

        public SelectBarcodeTypeMessage(BarcodeType type, BarcodeDimension dimension)
        {
            Type = type;
            Dimension = dimension;
        }
    }
}
