/*
 * Menu state for image layers: it toggles crop mode and sends flip requests over the messenger.
 * Crop mode is mirrored from ImageLayerUpdatedMessage when an image layer is selected, and every
 * change to it tells the layer menu to disable itself while cropping and re-enable afterwards.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.ViewModel.Message;

namespace Cyrerio.ViewModel
{
    public class ImageLayerMenuViewModel : BaseLayerMenuViewModel
    {
        private bool _isCropModeEnabled;

        public ImageLayerMenuViewModel(IMessenger messenger)
            : base(messenger, LayerType.Image)
        {
        }

        protected override void OnRegisterMessage(IMessenger messenger)
        {
            messenger.Register<ImageLayerUpdatedMessage>(this, (message) =>
            {
                IsCropModeEnabled = message.IsCropModeEnabled;
            });
        }

        public bool IsCropModeEnabled
        {
            get { return _isCropModeEnabled; }
            set
            {
                Set(ref _isCropModeEnabled, value);
                MessengerInstance.Send(new ChangeLayerMenuEnabledMessage(!value));
            }
        }

        public RelayCommand OnChangeCropModeEnabledCommand => new RelayCommand(() =>
        {
            var newValue = !IsCropModeEnabled;
            // The local value is set first, which disables or re-enables the layer menu, and the
            // broadcast then makes the selected image layer toggle its own flag.
            IsCropModeEnabled = newValue;
            MessengerInstance.Send(new ChangeIsCropModeEnabledMessage(newValue));
        });

        public RelayCommand OnChangeVerticalFlipCommand => new RelayCommand(() =>
        {
            MessengerInstance.Send(new ChangeFlipMessage(true, false));
        });

        public RelayCommand OnChangeHorizontalFlipCommand => new RelayCommand(() =>
        {
            MessengerInstance.Send(new ChangeFlipMessage(false, true));
        });
    }
}
