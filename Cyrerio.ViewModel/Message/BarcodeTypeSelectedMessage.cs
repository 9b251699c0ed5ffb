/*
 * Message pairing a selected BarcodeType with a BarcodeDimension; the two are passed separately,
 * so nothing here checks that they match.
 */
using Cyrerio.Common.CommonEnum;

namespace Cyrerio.ViewModel.Message
{
    public class BarcodeTypeSelectedMessage : BaseMessage
    {
        public BarcodeType SelectedType { get; }
        public BarcodeDimension SelectedDimension { get; }

        public BarcodeTypeSelectedMessage(BarcodeType selectedType, BarcodeDimension selectedDimension)
        {
            SelectedType = selectedType;
            SelectedDimension = selectedDimension;
        }
    }
}
