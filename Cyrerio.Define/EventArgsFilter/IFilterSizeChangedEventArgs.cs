/*
 * Size-change event data: new width and height, plus the inherited Handled flag.
 */
namespace Cyrerio.Define.EventArgsFilter
{
    /// <summary>
    /// IFilterSizeChangedEventArgs
    /// </summary>
    public interface IFilterSizeChangedEventArgs : IBaseFilterEventArgs, System.IDisposable
    {
        double NewWidth { get; }
        double NewHeight { get; }
    }
}
