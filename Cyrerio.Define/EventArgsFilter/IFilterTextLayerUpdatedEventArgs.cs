/*
 * Disposable snapshot of text layer formatting; typeface and both alignments are strings, not
 * typed values, so consumers must interpret them.
 */
using System;

namespace Cyrerio.Define.EventArgsFilter
{
    /// <summary>
    /// IFilterTextLayerUpdatedEventArgs
    /// </summary>
    public interface IFilterTextLayerUpdatedEventArgs : IDisposable
    {
        string Typeface { get; }
        double FontSize { get; }
        bool IsBold { get; }
        bool IsItalic { get; }
        bool IsUnderline { get; }
        string VerticalTextAlignment { get; }
        string HorizontalTextAlignment { get; }
    }
}
