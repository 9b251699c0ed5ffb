/*
 * Wraps one 1D barcode model and one QR code model behind a single layer, and Dimension selects
 * which of them the forwarding properties read and write. Each constructor fills the two-item list
 * and then subscribes to both children's change events, so any child change is re-raised as a
 * change of BaseBarcodeLayer. SetBaseBarcodeLayerModel copies only the type-specific setting from
 * another model into the matching child. Clone clones both children before rebuilding the
 * container around them.
 */
using System.Collections.Generic;
using System.Linq;
using Cyrerio.Common.CommonEnum;

namespace Cyrerio.Model
{
    public class BarcodeContainerLayerModel : BaseLinkedDataLayerModel
    {
        public BarcodeDimension Dimension { get; set; }

        /// <summary>
        /// Forwards to the active child only, so after Dimension changes, the value read comes from
        /// the other child.
        /// </summary>
        public BarcodeType BarcodeType
        {
            get => BaseBarcodeLayer.BarcodeType;
            set => BaseBarcodeLayer.BarcodeType = value;
        }

        public string Data
        {
            get => BaseBarcodeLayer.Data;
            set => BaseBarcodeLayer.Data = value;
        }

        public int MaxLength => BaseBarcodeLayer.MaxLength;

        public string AvailableCharacters => BaseBarcodeLayer.AvailableCharacters;

        public string RegexCharacters => BaseBarcodeLayer.RegexCharacters;

        /// <summary>
        /// Resolved on every access by matching Dimension against each child's fixed Dimension;
        /// First throws InvalidOperationException if no child has that dimension.
        /// </summary>
        public BaseBarcodeLayerModel BaseBarcodeLayer
        {
            get => _barcodeModels.First(model => model.Dimension == Dimension);
        }

        /// <summary>
        /// GetBarcodeLayer and GetQRCodeLayer find the two children here by runtime type.
        /// </summary>
        private readonly IReadOnlyCollection<BaseBarcodeLayerModel> _barcodeModels;

        public BarcodeContainerLayerModel()
        {
            _barcodeModels = new List<BaseBarcodeLayerModel>
            {
                new BarcodeLayerModel(),
                new QRCodeLayerModel()
            };

            // Subscription has to follow filling the list, since OnRegisterEvent walks
            // _barcodeModels.
            OnRegisterEvent();
        }

        public BarcodeContainerLayerModel(BarcodeLayerModel barcodeLayer, QRCodeLayerModel qRCodeLayer)
        {
            _barcodeModels = new List<BaseBarcodeLayerModel>
            {
                barcodeLayer,
                qRCodeLayer,
            };

            OnRegisterEvent();
        }

        public BarcodeLayerModel GetBarcodeLayer()
            => _barcodeModels.First(model => model is BarcodeLayerModel) as BarcodeLayerModel;

        public QRCodeLayerModel GetQRCodeLayer()
            => _barcodeModels.First(model => model is QRCodeLayerModel) as QRCodeLayerModel; 

        /// <summary>
        /// Copies IsCaptionVisible from a 1D model or ECCLevel from a QR model into the own child
        /// of the same dimension. Data and type are not copied, and null or any other type matches
        /// no case and changes nothing.
        /// </summary>
        public void SetBaseBarcodeLayerModel(BaseBarcodeLayerModel baseBarcodeLayerModel)
        {
            switch (baseBarcodeLayerModel)
            {
                case BarcodeLayerModel model:
                    SetBarcodeInfo(model);
                    break;

                case QRCodeLayerModel model:
                    SetQRInfo(model);
                    break;
            }
        }

        private void SetBarcodeInfo(BarcodeLayerModel barcodeLayerModel)
        {
            if (_barcodeModels.FirstOrDefault(model => model.Dimension == BarcodeDimension.OneD) is BarcodeLayerModel model)
            {
                model.IsCaptionVisible = barcodeLayerModel.IsCaptionVisible;
            }
        }

        private void SetQRInfo(QRCodeLayerModel qrCodeLayerModel)
        {
            if (_barcodeModels.FirstOrDefault(model => model.Dimension == BarcodeDimension.TwoD) is QRCodeLayerModel model)
            {
                model.ECCLevel = qrCodeLayerModel.ECCLevel;
            }
        }

        private void OnRegisterEvent()
        {
            foreach (var baseBarcodeLayer in _barcodeModels)
            {
                baseBarcodeLayer.PropertyChanged += OnPropertyChanged;
            }
        }

        private void OnDeregisterEvent()
        {
            foreach (var baseBarcodeLayer in _barcodeModels)
            {
                baseBarcodeLayer.PropertyChanged -= OnPropertyChanged;
            }
        }

        #region event
        /// <summary>
        /// Ignores which property changed and which child sent it, so even a change on the inactive
        /// child tells listeners that BaseBarcodeLayer changed.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            InvokePropertyChangedEvent(nameof(BaseBarcodeLayer));
        }
        #endregion

        public override object Clone()
        {
            var barcodeLayer = GetBarcodeLayer().Clone() as BarcodeLayerModel;
            var qRCodeLayer = GetQRCodeLayer().Clone() as QRCodeLayerModel;

            // Dimension is assigned before BarcodeType and Data in this initializer, so those two
            // go into the child that the copied Dimension selects; placing them above Dimension
            // would write into the child chosen by the default Dimension.
            return new BarcodeContainerLayerModel(barcodeLayer, qRCodeLayer)
            {
                X = X,
                Y = Y,
                Width = Width,
                Height = Height,
                Angle = Angle,
                Dimension = Dimension,
                BarcodeType = BarcodeType,
                Data = Data,
                ColumnIndex = ColumnIndex,
            };
        }
    }
}
