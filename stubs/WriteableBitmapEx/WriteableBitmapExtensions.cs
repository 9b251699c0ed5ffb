// Stand-in for WriteableBitmapEx (not served here): only the extension methods Cyrerio.UiModule calls, doing the real pixel work.
using System;
using System.Windows;
using System.Windows.Media;

namespace System.Windows.Media.Imaging
{
    public static class WriteableBitmapExtensions
    {
        public enum Interpolation { NearestNeighbor }

        public enum FlipMode { Vertical, Horizontal }

        /// <summary>Nearest-neighbour resize into a new Pbgra32 bitmap.</summary>
        public static WriteableBitmap Resize(this WriteableBitmap bmp, int width, int height, Interpolation interpolation)
        {
            if (width <= 0 || height <= 0) throw new ArgumentOutOfRangeException(width <= 0 ? nameof(width) : nameof(height), "Size must be positive.");
            // The interpolation argument is never read, so every resize samples nearest-neighbour;
            // WriteableBitmapEx's own Interpolation enum also offers Bilinear, which this one
            // lacks.
            int[] src = ReadPbgra(bmp, out int w, out int h);
            var dst = new int[width * height];
            for (int y = 0; y < height; y++)
            {
                int row = (int)((long)y * h / height) * w;
                for (int x = 0; x < width; x++)
                    dst[y * width + x] = src[row + (int)((long)x * w / width)];
            }
            return Create(bmp, width, height, dst);
        }

        /// <summary>Copies the pixel rectangle (clipped to the bitmap) into a new Pbgra32 bitmap.</summary>
        public static WriteableBitmap Crop(this WriteableBitmap bmp, Rect region)
        {
            int[] src = ReadPbgra(bmp, out int w, out int h);
            int x0 = Math.Max(0, (int)Math.Round(region.X)), y0 = Math.Max(0, (int)Math.Round(region.Y));
            int x1 = Math.Min(w, (int)Math.Round(region.X + region.Width)), y1 = Math.Min(h, (int)Math.Round(region.Y + region.Height));
            if (region.IsEmpty || x1 <= x0 || y1 <= y0) throw new ArgumentException("Crop region does not overlap the bitmap.", nameof(region));
            int cw = x1 - x0, ch = y1 - y0;
            var dst = new int[cw * ch];
            for (int y = 0; y < ch; y++)
                Array.Copy(src, (y0 + y) * w + x0, dst, y * cw, cw);
            return Create(bmp, cw, ch, dst);
        }

        /// <summary>Vertical = upside down (rows reversed), Horizontal = mirrored left/right. Returns a new bitmap.</summary>
        public static WriteableBitmap Flip(this WriteableBitmap bmp, FlipMode flipMode)
        {
            int[] src = ReadPbgra(bmp, out int w, out int h);
            var dst = new int[w * h];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                    dst[y * w + x] = flipMode == FlipMode.Vertical ? src[(h - 1 - y) * w + x] : src[y * w + (w - 1 - x)];
            return Create(bmp, w, h, dst);
        }

        /// <summary>Grayscale copy using luminance 0.299R + 0.587G + 0.114B, alpha kept.</summary>
        public static WriteableBitmap Gray(this WriteableBitmap bmp)
        {
            int[] px = ReadPbgra(bmp, out int w, out int h);
            for (int i = 0; i < px.Length; i++)
            {
                int c = px[i];
                // Premultiplied channels: luminance is linear, so the result stays premultiplied (<= alpha).
                int l = (299 * ((c >> 16) & 0xFF) + 587 * ((c >> 8) & 0xFF) + 114 * (c & 0xFF) + 500) / 1000;
                px[i] = (int)((uint)c & 0xFF000000u) | (l << 16) | (l << 8) | l;
            }
            return Create(bmp, w, h, px);
        }

        /// <summary>Rotates clockwise by a multiple of 90 degrees into a new bitmap.</summary>
        public static WriteableBitmap Rotate(this WriteableBitmap bmp, int angle)
        {
            angle = ((angle % 360) + 360) % 360;
            if (angle % 90 != 0) throw new ArgumentOutOfRangeException(nameof(angle), "Only multiples of 90 degrees are supported.");
            int[] src = ReadPbgra(bmp, out int w, out int h);
            var dst = new int[w * h];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    int c = src[y * w + x];
                    switch (angle)
                    {
                        case 90: dst[x * h + (h - 1 - y)] = c; break;
                        case 180: dst[(h - 1 - y) * w + (w - 1 - x)] = c; break;
                        case 270: dst[(w - 1 - x) * h + y] = c; break;
                        default: dst[y * w + x] = c; break;
                    }
                }
            return angle == 90 || angle == 270 ? Create(bmp, h, w, dst) : Create(bmp, w, h, dst);
        }

        /// <summary>
        /// Draws <paramref name="source"/> onto <paramref name="bmp"/> (Pbgra32) in place at (0,0), clipped to the destination,
        /// with a premultiplied source-over blend. The only caller passes alphaBlend = true.
        /// </summary>
        public static void BlitRender(this WriteableBitmap bmp, WriteableBitmap source, bool alphaBlend)
        {
            int[] dst = ReadPbgra(bmp, out int w, out int h);
            int[] src = ReadPbgra(source, out int sw, out int sh);
            int cw = Math.Min(w, sw), ch = Math.Min(h, sh);
            for (int y = 0; y < ch; y++)
                for (int x = 0; x < cw; x++)
                {
                    int s = src[y * sw + x], i = y * w + x;
                    int inv = 255 - ((s >> 24) & 0xFF), d = dst[i], r = 0;
                    for (int shift = 0; shift < 32; shift += 8)
                        r |= Math.Min(255, ((s >> shift) & 0xFF) + (((d >> shift) & 0xFF) * inv + 127) / 255) << shift;
                    dst[i] = r;
                }
            bmp.WritePixels(new Int32Rect(0, 0, w, h), dst, w * 4, 0);
        }

        private static int[] ReadPbgra(BitmapSource bmp, out int width, out int height)
        {
            if (bmp == null) throw new ArgumentNullException(nameof(bmp));
            BitmapSource source = bmp.Format == PixelFormats.Pbgra32 ? bmp : new FormatConvertedBitmap(bmp, PixelFormats.Pbgra32, null, 0);
            width = source.PixelWidth;
            height = source.PixelHeight;
            var pixels = new int[width * height];
            source.CopyPixels(pixels, width * 4, 0);
            return pixels;
        }

        private static WriteableBitmap Create(BitmapSource like, int width, int height, int[] pixels)
        {
            double dpiX = like.DpiX > 0 ? like.DpiX : 96, dpiY = like.DpiY > 0 ? like.DpiY : 96;
            var result = new WriteableBitmap(width, height, dpiX, dpiY, PixelFormats.Pbgra32, null);
            result.WritePixels(new Int32Rect(0, 0, width, height), pixels, width * 4, 0);
            return result;
        }
    }
}
