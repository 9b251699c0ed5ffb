namespace Cyrerio.Define.Data
{
    /// <summary>
    /// 사이즈
    /// </summary>
    public interface ISize
    {
        /// <summary>
        /// 넓이
        /// </summary>
        double Width { get; }

        /// <summary>
        /// 높이
        /// </summary>
        double Height { get; }
    }
}
