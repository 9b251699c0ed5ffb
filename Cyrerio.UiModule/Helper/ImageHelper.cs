/*
 * Loads, converts, re-encodes and transforms images for WPF. SkiaSharp does the decoding and WPF
 * encoders write the PNG output. Every decode path (file, bytes, Base64) turns a Skia bitmap or
 * image into a WriteableBitmap and passes it through Gray() before returning it. The instance
 * methods take a file path, open and decode the file again on every call, then re-encode it as
 * PNG. The static methods work on bitmaps already in memory, and rotation and control capture both
 * go through GetBytesFromImage(BitmapSource) to get PNG bytes from Skia.
 */
using Cyrerio.Common;
using Cyrerio.Common.Helper;
using Cyrerio.Define.Helper;
using SkiaSharp;
using SkiaSharp.Views.WPF;
using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace Cyrerio.UiModule.Helper
{
    public class ImageHelper : IImageHelper
    {
        /// <summary>
        /// A new array is built on each read, so a caller may change it without affecting later
        /// reads.
        /// </summary>
        public string[] DefaultExtensions => new string[] { ".jpg", ".jpeg", ".png" };

        /// <summary>
        /// Decodes the whole file only to read its size, so reading both width and height decodes
        /// the file twice.
        /// </summary>
        public double GetPixelWidth(string filePath)
        {
            return GetImageFromPath(filePath).PixelWidth;
        }

        public double GetPixelHeight(string filePath)
        {
            return GetImageFromPath(filePath).PixelHeight;
        }

        /// <summary>
        /// The output is PNG whatever the source format, so a .jpg path yields Base64 of PNG bytes.
        /// </summary>
        public string GetBase64StringFromImage(string filePath)
        {
            PngBitmapEncoder pngBitmap = new PngBitmapEncoder();
            pngBitmap.Frames.Add(BitmapFrame.Create(GetImageFromPath(filePath)));

            using (MemoryStream memoryStream = new MemoryStream())
            {
                pngBitmap.Save(memoryStream);
                return Convert.ToBase64String(memoryStream.ToArray());
            }
        }

        public byte[] GetBytesFromImage(string filePath)
        {
            PngBitmapEncoder pngBitmap = new PngBitmapEncoder();
            pngBitmap.Frames.Add(BitmapFrame.Create(GetImageFromPath(filePath)));

            using (MemoryStream memoryStream = new MemoryStream())
            {
                pngBitmap.Save(memoryStream);
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// 이미지를 파일에서 읽어서 바이트 단위로 가져온다
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public byte[] GetBytesFromImage(string filePath, double pixelWidth, double pixelHeight)
        {
            // Convert.ToInt32 rounds to the nearest integer, with halves going to the even one:
            // 99.6 becomes 100 and 2.5 becomes 2. Nearest-neighbor keeps hard pixel edges instead
            // of blending them.
            PngBitmapEncoder pngBitmap = new PngBitmapEncoder();
            pngBitmap.Frames.Add(BitmapFrame.Create(GetImageFromPath(filePath).Resize(Convert.ToInt32(pixelWidth), Convert.ToInt32(pixelHeight), WriteableBitmapExtensions.Interpolation.NearestNeighbor)));

            using (MemoryStream memoryStream = new MemoryStream())
            {
                pngBitmap.Save(memoryStream);
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// BitmapSource BlockImage를 string 형태의 Base64로 반환
        /// </summary>
        /// <param name="bitmapSource"></param>
        public static string GetBase64StringFromImage(BitmapSource bitmapSource)
        {
            PngBitmapEncoder pngBitmap = new PngBitmapEncoder();
            pngBitmap.Frames.Add(BitmapFrame.Create(bitmapSource));

            using (MemoryStream memoryStream = new MemoryStream())
            {
                pngBitmap.Save(memoryStream);
                return Convert.ToBase64String(memoryStream.ToArray());
            }
        }

        /// <summary>
        /// base64에서 ImageFormat으로 변환
        /// </summary>
        /// <param name="base64String"></param>
        public static WriteableBitmap GetImageFromBase64String(string base64String)
        {
            // Convert.FromBase64String throws FormatException when the string is not valid Base64.
            using (MemoryStream memoryStream = new MemoryStream(Convert.FromBase64String(base64String)))
            {
                using (SKBitmap skBitmap = SKBitmap.Decode(memoryStream))
                {
                    // The using blocks dispose the stream and the Skia bitmap as soon as the
                    // returned bitmap has been produced.
                    return skBitmap.ToWriteableBitmap().Gray();
                }
            }
        }

        /// <summary>
        /// bytes에서 ImageFormat으로 변환
        /// </summary>
        /// <param name="bytes"></param>
        public static WriteableBitmap GetImageFromBytes(byte[] bytes)
        {
            using (MemoryStream memoryStream = new MemoryStream(bytes))
            {
                using (SKManagedStream stream = new SKManagedStream(memoryStream))
                {
                    using (SKImage skImage = SKImage.FromEncodedData(stream))
                    {
                        return skImage.ToWriteableBitmap().Gray();
                    }
                }
            }
        }

        public static WriteableBitmap GetImageFromBytes(byte[] bytes, Size pixelSize)
        {
            return GetImageFromBytes(bytes, pixelSize.Width, pixelSize.Height);
        }
        public static WriteableBitmap GetImageFromBytes(byte[] bytes, double pixelWidth, double pixelHeight)
        {
            using (MemoryStream memoryStream = new MemoryStream(bytes))
            {
                using (SKBitmap skBitmap = SKBitmap.Decode(memoryStream))
                {
                    // Unlike the Convert.ToInt32 used by the other resize paths, this cast
                    // truncates, so 99.6 gives 99 pixels. High filter quality smooths the resized
                    // result.
                    SKImageInfo skImageInfo = new SKImageInfo((int)pixelWidth, (int)pixelHeight);

                    using (var resizedBitmap = skBitmap.Resize(skImageInfo, SKFilterQuality.High))
                    {
                        return resizedBitmap.ToWriteableBitmap().Gray();
                    }
                }
            }
        }

        /// <summary>
        /// Image Path에서 ImageFormat으로 변환
        /// </summary>
        /// <param name="filePath"></param>
        public static WriteableBitmap GetImageFromPath(string filePath)
        {
            // FileShare.Read lets other readers open the file while it is decoded, and the file is
            // closed before the method returns.
            using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (SKManagedStream stream = new SKManagedStream(fileStream))
                {
                    using (SKBitmap skBitmap = SKBitmap.Decode(stream))
                    {
                        return skBitmap.ToWriteableBitmap().Gray();
                    }
                }
            }
        }

        /// <summary>
        /// BitmapSource에서 바이트 단위로 가져온다
        /// </summary>
        public static byte[] GetBytesFromImage(BitmapSource bitmapSource)
        {
            // Skia encodes the image as PNG. AsSpan().ToArray() copies the bytes into a new
            // managed array before the SKData is disposed.
            using (var skImage = bitmapSource.ToSKImage())
            {
                using (SKData data = skImage.Encode(SKEncodedImageFormat.Png, 100))
                {
                    return data.AsSpan().ToArray();
                }
            }
        }

        /// <summary>
        /// Control 요소를 Stream으로 가져옴
        /// </summary>
        /// <param name="uiElement"></param>
        /// <returns></returns>
        public static byte[] GetControlImageToBytes(UIElement uiElement, double? dpi = null)
        {
            // Runs on the element's own dispatcher and blocks until the bytes come back. The
            // explicitly set Width and Height serve as both the layout size and the pixel size. A
            // 200 by 100 element renders into a 200 by 100 bitmap at the given dpi, or at
            // AppSettings.Instance.DIU when dpi is null.
            return uiElement.Dispatcher.Invoke(() =>
            {
                double pixelWidth = Convert.ToDouble(uiElement.GetValue(FrameworkElement.WidthProperty));
                double pixelHeight = Convert.ToDouble(uiElement.GetValue(FrameworkElement.HeightProperty));
                double resolution = dpi ?? AppSettings.Instance.DIU;

                Size size = new Size(pixelWidth, pixelHeight);
                // Measure and then Arrange at that size lay out the element before it is rendered.
                uiElement.Measure(size);
                uiElement.Arrange(new Rect(size));

                RenderTargetBitmap renderTargetBitmap = new RenderTargetBitmap(
                    (int)pixelWidth, (int)pixelHeight,
                    resolution, resolution,
                    PixelFormats.Default);

                // The render call is queued at Render priority through a nested Invoke on the same
                // dispatcher.
                uiElement.Dispatcher.Invoke(() => renderTargetBitmap.Render(uiElement), DispatcherPriority.Render);

                // Freezing makes the bitmap read-only before it is encoded.
                renderTargetBitmap.Freeze();

                return GetBytesFromImage(renderTargetBitmap);
            }
            , DispatcherPriority.Background);
        }

        /// <summary>
        /// Goes through PNG bytes because BitmapImage applies Rotation only while it decodes a
        /// stream. OnLoad reads the whole stream during EndInit, which lets the MemoryStream be
        /// disposed right after. The returned bitmap is frozen, so it can be read from other
        /// threads but not written to.
        /// </summary>
        public static WriteableBitmap ChangeRotation(BitmapSource bitmapSource, Rotation rotation)
        {
            BitmapImage bitmapImage = new BitmapImage();

            using (MemoryStream stream = new MemoryStream(GetBytesFromImage(bitmapSource)))
            {
                bitmapImage.BeginInit();
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.CreateOptions = BitmapCreateOptions.IgnoreColorProfile;
                bitmapImage.StreamSource = stream;
                bitmapImage.Rotation = rotation;
                bitmapImage.EndInit();
                bitmapImage.Freeze();
            }

            WriteableBitmap newWriteableBitmap = new WriteableBitmap(bitmapImage);
            newWriteableBitmap.Freeze();

            return newWriteableBitmap;
        }

        public static WriteableBitmap Crop(WriteableBitmap bitmapSource, Rect cropArea)
        {
            return WriteableBitmapExtensions.Crop(bitmapSource, cropArea);
        }

        public static WriteableBitmap Resize(WriteableBitmap bitmapSource, Size newSize)
        {
            // Sizes are rounded with Convert.ToInt32 the same way as in the file-based resize,
            // then scaled with nearest-neighbor.
            int width = Convert.ToInt32(newSize.Width);
            int height = Convert.ToInt32(newSize.Height);

            return bitmapSource.Resize(width, height, WriteableBitmapExtensions.Interpolation.NearestNeighbor);
        }

        public static WriteableBitmap VerticalFlip(BitmapSource bitmapSource)
        {
            // Clone keeps the runtime type, so a source that is not a WriteableBitmap yields null
            // rather than a flipped copy. The source itself is left unchanged.
            return (bitmapSource.Clone() as WriteableBitmap)?.Flip(WriteableBitmapExtensions.FlipMode.Vertical);
        }

        public static WriteableBitmap HorizontalFlip(BitmapSource bitmapSource)
        {
            return (bitmapSource.Clone() as WriteableBitmap)?.Flip(WriteableBitmapExtensions.FlipMode.Horizontal);
        }

        public static void BlitRender(ref WriteableBitmap writeableBitmap, WriteableBitmap newWriteableBitmap)
        {
            // Draws newWriteableBitmap into the existing writeableBitmap in place; the reference
            // passed by ref is not replaced.
            writeableBitmap.BlitRender(newWriteableBitmap, true);
        }
    }
}
