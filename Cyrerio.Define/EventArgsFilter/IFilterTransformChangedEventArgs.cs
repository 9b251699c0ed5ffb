/*
 * Transform-change event data: position, size and rotation angle as doubles, disposable but
 * without the base filter's Handled flag.
 */
using System;
using Cyrerio.Define.Data;

    namespace Cyrerio.Define.EventArgsFilter
{
    /// <summary>
    /// IFilterTransformChangedEventArgs
    /// </summary>
    public interface IFilterTransformChangedEventArgs : System.IDisposable
    {
        double X { get; }
        double Y { get; }
        double Width { get; }
        double Height { get; }
        double Angle { get; }
    }
}
