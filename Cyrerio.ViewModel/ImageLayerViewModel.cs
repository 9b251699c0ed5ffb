/*
 * View model for an image layer: besides the shared layer properties it exposes the image bytes,
 * crop area and original size from the model, plus crop mode and flip flags kept locally. Crop
 * mode gates behaviour: while it is on, flips do not replace the source, transforms are not
 * forwarded and double-clicks do not request a replacement. Crop results and replace requests go
 * out as messages tagged with the model's hash code, and selecting the layer publishes its crop
 * mode to the image menu.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Define.EventArgsFilter;
using Cyrerio.Model;
using Cyrerio.ViewModel.Message;

namespace Cyrerio.ViewModel
{
    public class ImageLayerViewModel : BaseLayerViewModel<ImageLayerModel>
    {
        /// <summary>
        /// Not stored in the model, so crop mode belongs to this view model instance and starts
        /// off.
        /// </summary>
        private bool _isCropModeEnabled;

        private bool _verticalFlip;
        private bool _horizontalFlip;

        public ImageLayerViewModel(IMessenger messenger)
            : base(messenger)
        {
        }

        public ImageLayerViewModel(IMessenger messenger, ImageLayerModel layerModel)
            : base(messenger, layerModel)
        {
        }

        public override LayerType LayerType => LayerType.Image;

        public bool IsCropModeEnabled
        {
            get { return _isCropModeEnabled; }
            set { Set(ref _isCropModeEnabled, value); }
        }

        public byte[] Source
        {
            get { return LayerModel.Source; }
            set
            {
                LayerModel.Source = value;
                RaisePropertyChanged(nameof(Source));
            }
        }

        public Define.Data.IRect CropArea
        {
            get { return LayerModel.CropArea; }
            set
            {
                LayerModel.CropArea = value;
                RaisePropertyChanged(nameof(CropArea));
            }
        }

        public double OriginalWidth
        {
            get { return LayerModel.OriginalWidth; }
            set
            {
                LayerModel.OriginalWidth = value;
                RaisePropertyChanged(nameof(OriginalWidth));
            }
        }

        public double OriginalHeight
        {
            get { return LayerModel.OriginalHeight; }
            set
            {
                LayerModel.OriginalHeight = value;
                RaisePropertyChanged(nameof(OriginalHeight));
            }
        }

        public bool VerticalFlip
        {
            get { return _verticalFlip; }
            set { Set(ref _verticalFlip, value); }
        }

        public bool HorizontalFlip
        {
            get { return _horizontalFlip; }
            set { Set(ref _horizontalFlip, value); }
        }
        

        public RelayCommand<IFilterFlippedEventArgs> OnFlippedCommand => new RelayCommand<IFilterFlippedEventArgs>((e) =>
        {
            using (e)
            {
                // Outside crop mode the flipped bytes become the model's source; the args are
                // disposed in either case.
                if (!IsCropModeEnabled)
                    Source = e.NewSource;
            }
        });

        public RelayCommand<IFilterCroppedEventArgs> OnCroppedCommand => new RelayCommand<IFilterCroppedEventArgs>((e) =>
        {
            using (e)
            {
                // Sent even in crop mode; the args are disposed as soon as Send returns.
                MessengerInstance.Send(new CroppedMessage(LayerModel.GetHashCode(), e));
            }
        });

        public RelayCommand<IFilterMouseEventArgs> OnMouseDoubleClickCommand => new RelayCommand<IFilterMouseEventArgs>((e) =>
        {
            using (e)
            {
                // Only a left-button double-click outside crop mode asks for a replacement,
                // passing the current image bytes.
                if (e.IsLeftButtonPress && !IsCropModeEnabled)
                {
                    MessengerInstance.Send(new ReplaceImageMessage(LayerModel.GetHashCode(), Source));
                }
            }
        });

        protected override void OnIsSelectedChanged(bool isSelected)
        {
            // Published before the base handles selection so the image menu shows this layer's
            // crop mode; the menu's setter in turn enables or disables the layer menu.
            MessengerInstance.Send(new ImageLayerUpdatedMessage(IsCropModeEnabled));

            base.OnIsSelectedChanged(isSelected);
        }

        protected override void OnTransformChanged(IFilterTransformChangedEventArgs e)
        {
            if (!IsCropModeEnabled)
                base.OnTransformChanged(e);
        }

        protected override void OnRegisterMessage(IMessenger messenger)
        {
            messenger.Register<ChangeIsCropModeEnabledMessage>(this, OnChangeIsCropModeEnabledMessage);

            base.OnRegisterMessage(messenger);
        }

        private void OnChangeIsCropModeEnabledMessage(ChangeIsCropModeEnabledMessage message)
        {
            if (IsSelected)
            {
                // The message's value is not read: the selected layer flips its own flag, which
                // stays in step because the image menu toggled its copy just before sending.
                IsCropModeEnabled = !IsCropModeEnabled;
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
