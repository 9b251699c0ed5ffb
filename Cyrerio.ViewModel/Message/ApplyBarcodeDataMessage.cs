/*
 * Message carrying 1D barcode data, its type and caption visibility; Dimension is fixed to OneD,
 * so receivers can branch on the base class's Dimension.
 */
using Cyrerio.Common.CommonEnum;

namespace Cyrerio.ViewModel.Message
{
    public class ApplyBarcodeDataMessage : BaseApplyBarcodeDataMessage
    {
        public override BarcodeDimension Dimension => BarcodeDimension.OneD;

        public bool IsCaptionVisible { get; }

        public ApplyBarcodeDataMessage(string data, BarcodeType type, bool isCaptionVisible)
            : base(data, type)
        {
            IsCaptionVisible = isCaptionVisible;
        }
    }
}
