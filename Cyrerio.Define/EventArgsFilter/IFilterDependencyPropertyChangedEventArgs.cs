/*
 * Disposable, read-only carrier of a property's old and new values, both untyped objects.
 */
using System;

namespace Cyrerio.Define.EventArgsFilter
{
    /// <summary>
    /// DependencyPropertyChanged
    /// </summary>
    public interface IFilterDependencyPropertyChangedEventArgs : IDisposable
    {
        object OldValue { get; }

        object NewValue { get; }
    }
}
