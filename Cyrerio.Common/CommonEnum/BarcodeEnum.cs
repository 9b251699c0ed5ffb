namespace Cyrerio.Common.CommonEnum
{
    /// <summary>
    /// 바코드 종류 (이름의 문자+숫자로 ZXing 포맷을 찾는다, 1D 는 QR 보다 앞)
    /// </summary>
    public enum BarcodeType
    {
        CODE128,
        CODE39,
        CODE93,
        QR,
    }

    /// <summary>
    /// 바코드 차원 (메모 파일에 이름으로 저장된다)
    /// </summary>
    public enum BarcodeDimension
    {
        OneD,
        TwoD,
    }

    /// <summary>
    /// QR 코드 오류 복원 레벨
    /// </summary>
    public enum ECCLevel
    {
        L,
        M,
        Q,
        H,
    }
}
