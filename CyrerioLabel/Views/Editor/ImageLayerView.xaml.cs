/*
 * Shows an image layer through a crop viewport and turns on-screen flips and crops into commands
 * on the ImageLayerViewModel in its DataContext. A flip property change toggles a flip attached
 * property on Photo and sends the image bytes through OnFlippedCommand. Turning crop mode on lays
 * CropBox over the whole layer, and the drag handlers move and resize it inside the layer. Turning
 * crop mode off sends the box as the new crop through OnCroppedCommand. Any other property change
 * lays the viewport out again, and commands go out only once the control is loaded.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Imaging;
using Cyrerio.Define.Data;
using Cyrerio.UiModule.EventArgsFilter;
using Cyrerio.UiModule.Helper;
using Cyrerio.ViewModel;
using ImageProperty = Cyrerio.UiModule.AttachedProperty.Image;
using CropRect = Cyrerio.Common.Data.Rect;

namespace Cyrerio.Label.Views
{
    /// <summary>
    /// 이미지 레이어: 반전(UiModule의 Image 첨부 속성)과 자르기 (화면에 있을 때만 커맨드를 보낸다)
    /// </summary>
    public partial class ImageLayerView : UserControl
    {
        private ImageLayerViewModel _layer;

        public ImageLayerView()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (_layer != null)
            {
                _layer.PropertyChanged -= OnLayerPropertyChanged;
            }

            // A DataContext that isn't an image layer leaves _layer null; a layer without
            // LayerModel is kept, but it isn't subscribed to or laid out.
            _layer = e.NewValue as ImageLayerViewModel;

            if (_layer?.LayerModel != null)
            {
                _layer.PropertyChanged += OnLayerPropertyChanged;
                ArrangeCrop();
            }
        }

        private void OnLayerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_layer?.LayerModel == null)
            {
                return;
            }

            switch (e.PropertyName)
            {
                case nameof(ImageLayerViewModel.VerticalFlip):
                    Flip(ImageProperty.VerticalFlipProperty);
                    break;
                case nameof(ImageLayerViewModel.HorizontalFlip):
                    Flip(ImageProperty.HorizontalFlipProperty);
                    break;
                case nameof(ImageLayerViewModel.IsCropModeEnabled):
                    ChangeCropMode();
                    break;
                default:
                    ArrangeCrop();
                    break;
            }
        }

        /// <summary>
        /// With no crop set, the crop area is the whole layer at its current size, from (0, 0).
        /// </summary>
        private IRect CropArea => _layer.CropArea ?? new CropRect(0, 0, _layer.Width, _layer.Height);

        /// <summary>
        /// The panel takes the crop size, and the picture keeps its original size shifted back by
        /// the crop offset. For example, crop (20, 30, 100, 50) on a 200 x 150 original gives a 100
        /// x 50 panel with the picture at (-20, -30), so picture point (20, 30) sits at the panel's
        /// top-left. When the original size is unknown (0), the picture is just the crop size.
        /// </summary>
        private void ArrangeCrop()
        {
            var cropArea = CropArea;

            CropPanel.Width = cropArea.Width;
            CropPanel.Height = cropArea.Height;
            Picture.Width = _layer.OriginalWidth > 0 ? _layer.OriginalWidth : cropArea.Width;
            Picture.Height = _layer.OriginalHeight > 0 ? _layer.OriginalHeight : cropArea.Height;
            Canvas.SetLeft(Picture, -cropArea.X);
            Canvas.SetTop(Picture, -cropArea.Y);
        }

        /// <summary>
        /// 보이는 이미지를 뒤집고 그 바이트를 레이어의 Source 로 (OnFlippedCommand)
        /// </summary>
        private void Flip(DependencyProperty property)
        {
            // A flip that arrives before load, or while there is no image, is not applied by this
            // view.
            if (IsLoaded && Photo.Source != null)
            {
                Photo.SetValue(property, !(bool)Photo.GetValue(property));
                _layer.OnFlippedCommand.Execute(new FilterFlippedEventArgs(ImageHelper.GetBytesFromImage((BitmapSource)Photo.Source)));
            }
        }

        /// <summary>
        /// 자르기 모드가 켜지면 레이어 전체를 고른 상자, 꺼지면 상자 영역으로 OnCroppedCommand
        /// </summary>
        private void ChangeCropMode()
        {
            if (!IsLoaded)
            {
                return;
            }

            if (_layer.IsCropModeEnabled)
            {
                Canvas.SetLeft(CropBox, 0);
                Canvas.SetTop(CropBox, 0);
                CropBox.Width = _layer.Width;
                CropBox.Height = _layer.Height;
                CropLayer.Visibility = Visibility.Visible;
                return;
            }

            CropLayer.Visibility = Visibility.Collapsed;

            double left = Canvas.GetLeft(CropBox), top = Canvas.GetTop(CropBox);

            // A box still covering the whole layer untouched sends nothing.
            if (left == 0 && top == 0 && CropBox.Width == _layer.Width && CropBox.Height == _layer.Height)
            {
                return;
            }

            var cropArea = CropArea;
            // The scale maps crop-area units to the layer's shown size. For example, a 200 x 100
            // layer on crop (10, 0, 100, 50) with a 300 x 150 original and the box at (40, 20)
            // sized 60 x 30 gives scale 2, an original of 600 x 300, a new area of (60, 20, 60,
            // 30), and the layer moved by (40, 20).
            double scaleX = _layer.Width / cropArea.Width, scaleY = _layer.Height / cropArea.Height;
            double originalWidth = (_layer.OriginalWidth > 0 ? _layer.OriginalWidth : cropArea.Width) * scaleX;
            double originalHeight = (_layer.OriginalHeight > 0 ? _layer.OriginalHeight : cropArea.Height) * scaleY;
            var newArea = new CropRect(cropArea.X * scaleX + left, cropArea.Y * scaleY + top, CropBox.Width, CropBox.Height);

            _layer.OnCroppedCommand.Execute(new FilterCroppedEventArgs(newArea, _layer.X + left, _layer.Y + top, originalWidth, originalHeight));
        }

        private void OnCropMove(object sender, DragDeltaEventArgs e)
        {
            // Keeps the box inside the layer; Math.Max runs last, so a box wider or taller than
            // the layer is pinned at 0.
            Canvas.SetLeft(CropBox, Math.Max(0, Math.Min(_layer.Width - CropBox.Width, Canvas.GetLeft(CropBox) + e.HorizontalChange)));
            Canvas.SetTop(CropBox, Math.Max(0, Math.Min(_layer.Height - CropBox.Height, Canvas.GetTop(CropBox) + e.VerticalChange)));
        }

        private void OnCropResize(object sender, DragDeltaEventArgs e)
        {
            // Grows up to the layer's right and bottom edges from the box's position, but never
            // below 10, which wins when less than 10 is left.
            CropBox.Width = Math.Max(10, Math.Min(_layer.Width - Canvas.GetLeft(CropBox), CropBox.Width + e.HorizontalChange));
            CropBox.Height = Math.Max(10, Math.Min(_layer.Height - Canvas.GetTop(CropBox), CropBox.Height + e.VerticalChange));
        }
    }
}
