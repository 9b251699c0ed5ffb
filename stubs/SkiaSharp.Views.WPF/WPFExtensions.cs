// Stand-in for SkiaSharp.Views.WPF (not served here): only the SKBitmap/SKImage <-> WPF bitmap conversions Cyrerio.UiModule calls, copying real pixels.
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SkiaSharp.Views.WPF
{
    public static class WPFExtensions
    {
        /// <summary>Copies the bitmap's pixels (converted to BGRA8888 premultiplied) into a new Pbgra32 WriteableBitmap.</summary>
        public static WriteableBitmap ToWriteableBitmap(this SKBitmap skiaBitmap)
        {
            if (skiaBitmap == null) throw new ArgumentNullException(nameof(skiaBitmap));
            using (var image = SKImage.FromBitmap(skiaBitmap))
                return image.ToWriteableBitmap();
        }

        /// <summary>Copies the image's pixels (converted to BGRA8888 premultiplied) into a new Pbgra32 WriteableBitmap.</summary>
        public static WriteableBitmap ToWriteableBitmap(this SKImage skiaImage)
        {
            if (skiaImage == null) throw new ArgumentNullException(nameof(skiaImage));
            var info = new SKImageInfo(skiaImage.Width, skiaImage.Height, SKColorType.Bgra8888, SKAlphaType.Premul);
            var bitmap = new WriteableBitmap(info.Width, info.Height, 96, 96, PixelFormats.Pbgra32, null);
            bitmap.Lock();
            try
            {
                if (!skiaImage.ReadPixels(info, bitmap.BackBuffer, bitmap.BackBufferStride, 0, 0))
                    throw new InvalidOperationException("Could not read the SKImage pixels as BGRA8888 premultiplied.");
                bitmap.AddDirtyRect(new Int32Rect(0, 0, info.Width, info.Height));
            }
            finally
            {
                bitmap.Unlock();
            }
            return bitmap;
        }

        /// <summary>Copies the source's pixels (converted to Pbgra32) into a new BGRA8888 premultiplied SKImage.</summary>
        public static SKImage ToSKImage(this BitmapSource bitmap)
        {
            if (bitmap == null) throw new ArgumentNullException(nameof(bitmap));
            BitmapSource source = bitmap.Format == PixelFormats.Pbgra32 ? bitmap : new FormatConvertedBitmap(bitmap, PixelFormats.Pbgra32, null, 0);
            int width = source.PixelWidth, height = source.PixelHeight, stride = width * 4;
            var pixels = new byte[stride * height];
            source.CopyPixels(pixels, stride, 0);
            return SKImage.FromPixelCopy(new SKImageInfo(width, height, SKColorType.Bgra8888, SKAlphaType.Premul), pixels, stride);
        }
    }
}
