namespace Cyrerio.Define.Data
{
    /// <summary>
    /// 폰트 스타일 정보
    /// </summary>
    public interface IFontFace
    {
        /// <summary>
        /// 폰트 스타일
        /// </summary>
        string Style { get; }

        /// <summary>
        /// 폰트 굵기
        /// </summary>
        string Weight { get; }

        /// <summary>
        /// 폰트 가로폭
        /// </summary>
        string Stretch { get; }

        /// <summary>
        /// 폰트 이름
        /// </summary>
        string Name { get; }
    }
}
