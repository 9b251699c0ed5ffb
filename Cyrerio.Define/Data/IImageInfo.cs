namespace Cyrerio.Define.Data
{
    /// <summary>
    /// 이미지 정보
    /// </summary>
    public interface IImageInfo
    {
        /// <summary>
        /// 픽셀 크기
        /// </summary>
        ISize PixelSize { get; }

        /// <summary>
        /// 삽입 좌표
        /// </summary>
        IPoint Location { get; }

        /// <summary>
        /// 물리 저장 경로
        /// </summary>
        string Path { get; }
    }
}
