/*
 * Message carrying QR data with an ECC level; the type is always QR and Dimension always TwoD, so
 * callers give only the data and level.
 */
using Cyrerio.Common.CommonEnum;

namespace Cyrerio.ViewModel.Message
{
    public class ApplyQRCodeDataMessage : BaseApplyBarcodeDataMessage
    {
        public override BarcodeDimension Dimension => BarcodeDimension.TwoD;

        public ECCLevel ECCLevel { get; }

        public ApplyQRCodeDataMessage(string data, ECCLevel eccLevel)
            : base(data, BarcodeType.QR)
        {
            ECCLevel = eccLevel;
        }
    }
}
