using Cyrerio.Common.CommonEnum;

namespace Cyrerio.Common.Layer
{
    /// <summary>
    /// 바코드 레이어 공통 정보
    /// </summary>
    public interface IBaseBarcodeLayer
    {
        BarcodeType BarcodeType { get; set; }

        string Data { get; set; }

        BarcodeDimension Dimension { get; }
    }

    /// <summary>
    /// 1D 바코드 레이어
    /// </summary>
    public interface IBarcodeLayer : IBaseBarcodeLayer
    {
        bool IsCaptionVisible { get; set; }
    }

    /// <summary>
    /// QR 코드 레이어
    /// </summary>
    public interface IQRCodeLayer : IBaseBarcodeLayer
    {
        ECCLevel ECCLevel { get; set; }
    }
}
