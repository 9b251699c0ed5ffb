namespace Cyrerio.Common.CommonEnum
{
    /// <summary>
    /// 인쇄 범위 (전체, 사용자 지정 범위)
    /// </summary>
    public enum PrintRangeType
    {
        All,
        Range,
    }
}
