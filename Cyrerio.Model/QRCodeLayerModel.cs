/*
 * Holds QR code settings: a fixed TwoD dimension, an ECCLevel that starts at H and raises change
 * events, and a 450-character limit.
 */
using Cyrerio.Common.CommonEnum;
using Cyrerio.Common.Layer;

namespace Cyrerio.Model
{
    public class QRCodeLayerModel : BaseBarcodeLayerModel, IQRCodeLayer
    {
        private ECCLevel _eccLevel = ECCLevel.H;

        public override BarcodeDimension Dimension => BarcodeDimension.TwoD;

        public ECCLevel ECCLevel
        { 
            get => _eccLevel;
            set
            {
                _eccLevel = value;
                InvokePropertyChangedEvent();
            }
        }

        public override int MaxLength => 450;

        public override string AvailableCharacters => "All Characters";

        public override string RegexCharacters => string.Empty;

        /// <summary>
        /// Sets ECCLevel, BarcodeType and Data on the new instance; its ECCLevel setter fires
        /// before anything can subscribe.
        /// </summary>
        public override object Clone()
        {
            return new QRCodeLayerModel { ECCLevel = ECCLevel, BarcodeType = BarcodeType, Data = Data };
        }
    }
}
