using Cyrerio.Define.Data;

namespace Cyrerio.Define.EventArgsFilter
{
    /// <summary>
    /// ImageFilterControl 폼에서 Cropped 되었을 때 사용하는 Args Filter
    /// </summary>
    public interface IFilterCroppedEventArgs : IBaseFilterEventArgs, System.IDisposable
    {
        /// <summary>
        /// Cropped Rect
        /// </summary>
        IRect CropArea { get; }

        /// <summary>
        /// Original Image X Position
        /// </summary>
        double LocationX { get; }

        /// <summary>
        /// Original Image Y Position
        /// </summary>
        double LocationY { get; }

        /// <summary>
        /// Original Image Width
        /// </summary>
        double OriginalWidth { get; }

        /// <summary>
        /// Original Image Height
        /// </summary>
        double OriginalHeight { get; }
    }
}
