/*
 * Disposable event wrapper whose Handled flag a view model can read or set.
 */
namespace Cyrerio.Define.EventArgsFilter
{
    /// <summary>
    /// IFilterRoutedEventArgs
    /// </summary>
    public interface IFilterRoutedEventArgs : System.IDisposable
    {
        bool Handled { get; set; }
    }
}
