/*
 * Carries a text layer's content as plain text and XAML on focus loss.
 */
namespace Cyrerio.Define.EventArgsFilter
{
    /// <summary>
    /// IFilterTextLayerLostFocusEventArgs
    /// </summary>
    public interface IFilterTextLayerLostFocusEventArgs : IBaseFilterEventArgs, System.IDisposable
    {
        string Text { get; }
        string Xaml { get; }
    }
}
