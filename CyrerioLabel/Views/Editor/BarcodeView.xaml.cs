/*
 * Draws a barcode preview for the barcode layer view model set as DataContext, following that
 * layer's PropertyChanged and redrawing when Type, Data, Dimension or BaseBarcodeLayer change.
 * One-dimensional codes fill Bars from BarcodeWriter and can show the data as Caption. Any other
 * dimension fills QRCode from QRCodeWriter, using the layer's ECC level.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Cyrerio.Common.CommonEnum;
using Cyrerio.UiModule.Helper;
using Cyrerio.ViewModel;

namespace Cyrerio.Label.Views
{
    /// <summary>
    /// 바코드 레이어의 Type/Data 로 바코드를 그린다 (캔버스와 바코드 설정 창의 미리보기)
    /// </summary>
    public partial class BarcodeView : UserControl
    {
        private BarcodeContainerLayerViewModel _layer;

        public BarcodeView()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Unhooks the previous layer so a reused view stops redrawing for it.
            if (_layer != null)
            {
                _layer.PropertyChanged -= OnLayerPropertyChanged;
            }

            // A DataContext of any other type leaves _layer null, so no further redraws happen.
            _layer = e.NewValue as BarcodeContainerLayerViewModel;

            if (_layer != null)
            {
                _layer.PropertyChanged += OnLayerPropertyChanged;
                Draw();
            }
        }

        private void OnLayerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(BarcodeContainerLayerViewModel.Type):
                case nameof(BarcodeContainerLayerViewModel.Data):
                case nameof(BarcodeContainerLayerViewModel.Dimension):
                case nameof(BarcodeContainerLayerViewModel.BaseBarcodeLayer):
                    Draw();
                    break;
            }
        }

        private void Draw()
        {
            // All three outputs are cleared first, so switching between 1D and 2D leaves nothing
            // of the other kind behind.
            Bars.Data = null;
            QRCode.Source = null;
            Caption.Text = null;

            if (_layer?.LayerModel == null)
            {
                return;
            }

            if (_layer.Dimension == BarcodeDimension.OneD)
            {
                var writer = new BarcodeWriter();
                writer.SetFormat(_layer.Type);
                Bars.Data = writer.GetData(_layer.Data);
                Caption.Text = _layer.GetBarcodeLayerModel().IsCaptionVisible ? _layer.Data : null;
            }
            else
            {
                var writer = new QRCodeWriter();
                writer.SetECCLevel(_layer.GetQRCodeLayerModel().ECCLevel);
                QRCode.Source = writer.GetData(_layer.Data);
            }

            // The 2D branch never sets Caption.Text, so the caption is always collapsed for QR
            // codes.
            Caption.Visibility = string.IsNullOrEmpty(Caption.Text) ? Visibility.Collapsed : Visibility.Visible;
        }
    }
}
