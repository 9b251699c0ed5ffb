/*
 * Wraps a barcode container layer model for binding, exposing its dimension, barcode type and
 * data. Whenever the dimension or type changes, it re-announces the character rules and length
 * limit derived from them. Selecting the layer broadcasts its barcode type through the messenger
 * before the base selection handling runs. A left double-click opens a modal import dialog over
 * the same model.
 */
using System;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common;
using CommonEnum = Cyrerio.Common.CommonEnum;
using Cyrerio.Common.Layer;
using Cyrerio.Define.EventArgsFilter;
using Cyrerio.Model;
using Cyrerio.ViewModel.Message;

namespace Cyrerio.ViewModel
{
    public class BarcodeContainerLayerViewModel : BaseLinkedDataLayerViewModel<BarcodeContainerLayerModel>
    {
        public BarcodeContainerLayerViewModel(IMessenger messenger)
            : base(messenger)
        {
        }

        public BarcodeContainerLayerViewModel(IMessenger messenger, BarcodeContainerLayerModel layerModel)
            : base(messenger, layerModel)
        {
        }

        /// <summary>
        /// Derived from Dimension: OneD maps to LayerType.Barcode and every other dimension maps to
        /// LayerType.QRCode.
        /// </summary>
        public override LayerType LayerType => this.LayerModel.Dimension == CommonEnum.BarcodeDimension.OneD ? LayerType.Barcode : LayerType.QRCode;

        public IBaseBarcodeLayer BaseBarcodeLayer => this.LayerModel.BaseBarcodeLayer;

        public CommonEnum.BarcodeDimension Dimension
        {
            get => this.LayerModel.Dimension;
            set
            {
                this.LayerModel.Dimension = value;
                // RegexCharacters and AvailableCharacters are read from the model and depend on
                // the dimension, so bound views are told to read them again.
                this.RaisePropertyChanged(nameof(this.Dimension));
                this.RaisePropertyChanged(nameof(this.RegexCharacters));
                this.RaisePropertyChanged(nameof(this.AvailableCharacters));
            }
        }

        public CommonEnum.BarcodeType Type
        {
            get => this.LayerModel.BarcodeType;
            set
            {
                this.LayerModel.BarcodeType = value;
                this.RaisePropertyChanged(nameof(this.Type));
                // A new barcode type can change the allowed length as well as the character rules.
                this.RaisePropertyChanged(nameof(this.MaxLength));
                this.RaisePropertyChanged(nameof(this.RegexCharacters));
                this.RaisePropertyChanged(nameof(this.AvailableCharacters));
            }
        }

        /// <summary>
        /// Overrides the base Data, which keeps its own field, so the text is stored in the layer
        /// model.
        /// </summary>
        public override string Data
        {
            get => this.LayerModel.Data;
            set
            {
                this.LayerModel.Data = value;
                this.RaisePropertyChanged(nameof(this.Data));
            }
        }

        public BarcodeLayerModel GetBarcodeLayerModel() => this.LayerModel.GetBarcodeLayer();

        public QRCodeLayerModel GetQRCodeLayerModel() => this.LayerModel.GetQRCodeLayer();

        /// <summary>
        /// Each read of this property builds a new command, and the event args are disposed when
        /// the handler ends, whichever button was pressed.
        /// </summary>
        public RelayCommand<IFilterMouseEventArgs> OnMouseDoubleClickCommand => new RelayCommand<IFilterMouseEventArgs>(e =>
        {
            using (e)
            {
                if (e.IsLeftButtonPress)
                {
                    // ShowDialog runs the dialog to completion before the view model is disposed.
                    using (var viewModel = new ImportBarcodeDialogWindowViewModel(this.MessengerInstance, this.LayerModel))
                    {
                        viewModel.ShowDialog();
                    }
                }
            }
        });

        public int MaxLength => this.LayerModel.MaxLength;
        public string AvailableCharacters => this.LayerModel.AvailableCharacters;
        public string RegexCharacters => this.LayerModel.RegexCharacters;

        protected override void OnIsSelectedChanged(bool isSelected)
        {
            if (isSelected)
            {
                this.MessengerInstance.Send(new BarcodeContainerLayerUpdatedMessage(this.Type));
            }

            base.OnIsSelectedChanged(isSelected);
        }
    }
}
