namespace Cyrerio.Define.EventArgsFilter
{
    /// <summary>
    /// IFilterMouseButtonEventArgs
    /// </summary>
    public interface IFilterMouseButtonEventArgs : IFilterMouseEventArgs, IBaseFilterEventArgs, System.IDisposable
    {
        /// <summary>
        /// 클릭 횟수
        /// </summary>
        int ClickCount { get; }
    }
}
