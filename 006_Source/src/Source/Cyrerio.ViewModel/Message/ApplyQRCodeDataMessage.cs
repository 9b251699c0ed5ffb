using Cyrerio.Common.CommonEnum;

namespace Cyrerio.ViewModel.Message
{
    public class ApplyQRCodeDataMessage : BaseApplyBarcodeDataMessage
    {
        public override BarcodeDimension Dimension => BarcodeDimension.TwoDimension;

        public ECCLevel ECCLevel { get; }

        public ApplyQRCodeDataMessage(string data, ECCLevel eccLevel)
            : base(data, BarcodeType.QRCode)
        {
            ECCLevel = eccLevel;
        }
    }
}
