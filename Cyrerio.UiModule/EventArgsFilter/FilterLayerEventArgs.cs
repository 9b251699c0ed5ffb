/*
 * Immutable result records for finished layer edits. They cover a transform (position, size,
 * rotation), a crop, a flip with the new image bytes, the text and Xaml left after editing, and
 * the formatting of the current text selection. Values are set once in the constructor. The crop,
 * flip and lost-focus records also carry a settable Handled flag, and every Dispose is empty.
 */
using Cyrerio.Define.Data;
using Cyrerio.Define.EventArgsFilter;

namespace Cyrerio.UiModule.EventArgsFilter
{
    /// <summary>
    /// 레이어 이동/크기/회전 완료 (레이어 뷰가 만든다)
    /// </summary>
    public class FilterTransformChangedEventArgs : IFilterTransformChangedEventArgs
    {
        /// <summary>
        /// The angle is stored as given; no unit conversion or normalisation happens here.
        /// </summary>
        public FilterTransformChangedEventArgs(double x, double y, double width, double height, double angle)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
            Angle = angle;
        }

        public double X { get; }
        public double Y { get; }
        public double Width { get; }
        public double Height { get; }
        public double Angle { get; }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// 이미지 자르기 완료
    /// </summary>
    public class FilterCroppedEventArgs : IFilterCroppedEventArgs
    {
        /// <summary>
        /// The crop rectangle is stored as the same IRect object that was passed in. The location
        /// and original size are separate values and are not derived from it.
        /// </summary>
        public FilterCroppedEventArgs(IRect cropArea, double locationX, double locationY, double originalWidth, double originalHeight)
        {
            CropArea = cropArea;
            LocationX = locationX;
            LocationY = locationY;
            OriginalWidth = originalWidth;
            OriginalHeight = originalHeight;
        }

        /// <summary>
        /// A plain flag that is not tied to any WPF event.
        /// </summary>
        public bool Handled { get; set; }
        public IRect CropArea { get; }
        public double LocationX { get; }
        public double LocationY { get; }
        public double OriginalWidth { get; }
        public double OriginalHeight { get; }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// 이미지 반전 완료 (반전된 이미지 바이트)
    /// </summary>
    public class FilterFlippedEventArgs : IFilterFlippedEventArgs
    {
        public FilterFlippedEventArgs(byte[] newSource)
        {
            // Keeps the caller's array itself, so later changes to that array show through
            // NewSource.
            NewSource = newSource;
        }

        public bool Handled { get; set; }
        public byte[] NewSource { get; }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// 텍스트 레이어 편집 끝 (텍스트와 Xaml)
    /// </summary>
    public class FilterTextLayerLostFocusEventArgs : IFilterTextLayerLostFocusEventArgs
    {
        /// <summary>
        /// Text and Xaml are stored as given; nothing here checks that they describe the same
        /// content.
        /// </summary>
        public FilterTextLayerLostFocusEventArgs(string text, string xaml)
        {
            Text = text;
            Xaml = xaml;
        }

        public bool Handled { get; set; }
        public string Text { get; }
        public string Xaml { get; }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// 텍스트 레이어 선택 영역의 서식
    /// </summary>
    public class FilterTextLayerUpdatedEventArgs : IFilterTextLayerUpdatedEventArgs
    {
        /// <summary>
        /// Alignments arrive as strings, not as VerticalTextAlignment or HorizontalTextAlignment
        /// values, and no parsing happens here.
        /// </summary>
        public FilterTextLayerUpdatedEventArgs(string typeface, double fontSize, bool isBold, bool isItalic, bool isUnderline, string verticalTextAlignment, string horizontalTextAlignment)
        {
            Typeface = typeface;
            FontSize = fontSize;
            IsBold = isBold;
            IsItalic = isItalic;
            IsUnderline = isUnderline;
            VerticalTextAlignment = verticalTextAlignment;
            HorizontalTextAlignment = horizontalTextAlignment;
        }

        public string Typeface { get; }
        public double FontSize { get; }
        public bool IsBold { get; }
        public bool IsItalic { get; }
        public bool IsUnderline { get; }
        public string VerticalTextAlignment { get; }
        public string HorizontalTextAlignment { get; }

        public void Dispose()
        {
        }
    }
}
