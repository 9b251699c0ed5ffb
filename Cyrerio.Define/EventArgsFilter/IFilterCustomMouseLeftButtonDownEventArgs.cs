using System;

namespace Cyrerio.Define.EventArgsFilter
{
    /// <summary>
    /// IFilterCustomMouseLeftButtonDownEventArgs
    /// </summary>
    public interface IFilterCustomMouseLeftButtonDownEventArgs : IDisposable
    {
        /// <summary>
        /// Child Element 클릭 여부
        /// </summary>
        bool IsChildElementClicked { get; }
    }
}
