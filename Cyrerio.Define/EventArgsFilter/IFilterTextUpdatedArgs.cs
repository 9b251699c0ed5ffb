/*
 * Disposable pair of string values from before and after a text change.
 */
using System;

namespace Cyrerio.Define.EventArgsFilter
{
    /// <summary>
    /// IFilterTextUpdatedArgs
    /// </summary>
    public interface IFilterTextUpdatedArgs : IDisposable
    {
        string OldValue { get; }
        string NewValue { get; }
    }
}
