namespace Cyrerio.Define.Application
{
    /// <summary>
    /// Dispose 여부
    /// </summary>
    public interface IDisposed
    {
        /// <summary>
        /// True once this object has been disposed.
        /// </summary>
        bool IsDisposed { get; }
    }
}
