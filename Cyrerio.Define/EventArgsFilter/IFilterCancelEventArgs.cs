/*
 * Disposable event data whose settable Cancel flag handlers can write back.
 */
namespace Cyrerio.Define.EventArgsFilter
{
    /// <summary>
    /// IFilterCancelEventArgs
    /// </summary>
    public interface IFilterCancelEventArgs : System.IDisposable
    {
        bool Cancel { get; set; }
    }
}
