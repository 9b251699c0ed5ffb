namespace Cyrerio.Define.EventArgsFilter
{
    /// <summary>
    /// ImageFilterControl 폼에서 ImageFlippedType 이 변경되었을 때 사용하는 Args Filter
    /// </summary>
    public interface IFilterFlippedEventArgs : IBaseFilterEventArgs, System.IDisposable
    {
        /// <summary>
        /// NewImageSource
        /// </summary>
        byte[] NewSource { get; }
    }
}
