namespace Cyrerio.Define.Data
{
    /// <summary>
    /// 점
    /// </summary>
    public interface IPoint
    {
        /// <summary>
        /// X 좌표
        /// </summary>
        double X { get; }

        /// <summary>
        /// Y 좌표
        /// </summary>
        double Y { get; }
    }
}
