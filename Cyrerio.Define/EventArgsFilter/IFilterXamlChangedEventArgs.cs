/*
 * Reports a change as both the new plain text and the new XAML.
 */
using System;

namespace Cyrerio.Define.EventArgsFilter
{
    /// <summary>
    /// IFilterXamlChangedEventArgs
    /// </summary>
    public interface IFilterXamlChangedEventArgs : IDisposable
    {
        string NewText { get; }
        string NewXaml { get; }
    }
}
