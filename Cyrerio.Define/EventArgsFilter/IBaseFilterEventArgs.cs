using System;
using Cyrerio.Define.Common;
using Cyrerio.Define.Data;

namespace Cyrerio.Define.EventArgsFilter
{
    /// <summary>
    /// Base Event Args Filter
    /// </summary>
    public interface IBaseFilterEventArgs : System.IDisposable
    {
        /// <summary>
        /// Set to true to mark the event as handled.
        /// </summary>
        bool Handled { get; set; }
    }
}
