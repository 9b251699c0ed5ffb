using System;

namespace Cyrerio.Define
{
    /// <summary>
    /// 객체를 식별자
    /// </summary>
    public interface IIdentification
    {
        Guid Id { get; }
    }

    /// <summary>
    /// 문서
    /// </summary>
    public interface IDocument : ICloneable, IDisposable
    {
        /// <summary>
        /// Document width in pixels.
        /// </summary>
        double PixelWidth { get; }

        double PixelHeight { get; }

        /// <summary>
        /// 용지 여백
        /// </summary>
        double PaperMargin { get; }

        /// <summary>
        /// Changes the row index the document uses.
        /// </summary>
        void ChangeRowIndex(int rowIndex);
    }
}
