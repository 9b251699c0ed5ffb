namespace Cyrerio.Define.EventArgsFilter
{
    /// <summary>
    /// IFilterTextLayerLostFocusArgs
    /// </summary>
    public interface IFilterTextLayerLostFocusEventArgs : IBaseFilterEventArgs, System.IDisposable
    {
        string Text { get; }
        string Xaml { get; }
    }
}
