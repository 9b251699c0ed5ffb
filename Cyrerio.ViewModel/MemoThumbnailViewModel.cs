/*
 * Bindable holder for a memo thumbnail's image bytes, pixel size, rotation flag and paper margin;
 * it is built with a null messenger, so it registers no messages.
 */
using Cyrerio.Define.Helper;

namespace Cyrerio.ViewModel
{
    public class MemoThumbnailViewModel : BaseViewModel, IMemoThumbnail, IThumbnailContext
    {
        public MemoThumbnailViewModel() : base(null)
        {
        }

        private byte[] _bytes;
        public byte[] Bytes { get => this._bytes; set => this.Set(ref this._bytes, value); }

        private double _pixelWidth;
        public double PixelWidth { get => this._pixelWidth; set => this.Set(ref this._pixelWidth, value); }

        private double _pixelHeight;
        public double PixelHeight { get => this._pixelHeight; set => this.Set(ref this._pixelHeight, value); }

        private bool _isRotated;

        public bool IsRotated { get => this._isRotated; set => this.Set(ref this._isRotated, value); }

        /// <summary>
        /// This is a plain auto-property, so unlike the others, a change raises no PropertyChanged.
        /// </summary>
        public double PaperMargin { get; set; }
    }
}
