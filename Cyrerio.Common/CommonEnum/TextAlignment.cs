namespace Cyrerio.Common.CommonEnum
{
    /// <summary>
    /// 텍스트 세로 정렬
    /// </summary>
    public enum VerticalTextAlignment
    {
        Top,
        Center,
        Bottom,
    }

    /// <summary>
    /// 텍스트 가로 정렬
    /// </summary>
    public enum HorizontalTextAlignment
    {
        Left,
        Center,
        Right,
        Justify,
    }
}
