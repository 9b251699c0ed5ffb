/*
 * Keeps the menu state for barcode and QR code layers in step with the selected layer. When a
 * BarcodeContainerLayerUpdatedMessage arrives on the messenger, its barcode type is copied into
 * the bindable Type property. The menu is registered with both layer types combined as flags, so
 * the layer menu's HasFlag test selects it for either kind.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common.CommonEnum;
using Cyrerio.Common.IoC;
using Cyrerio.ViewModel.Message;

namespace Cyrerio.ViewModel
{
    public class BarcodeContainerLayerMenuViewModel : BaseLayerMenuViewModel
    {
        private BarcodeType _type;

        public BarcodeContainerLayerMenuViewModel(IMessenger messenger)
            : base(messenger, LayerType.Barcode | LayerType.QRCode)
        {
        }

        protected override void OnRegisterMessage(IMessenger messenger)
        {
            messenger.Register<BarcodeContainerLayerUpdatedMessage>(this, OnBarcodeContainerLayerUpdatedMessage);
        }

        public BarcodeType Type
        {
            get { return _type; }
            set { Set(ref _type, value); }
        }

        private void OnBarcodeContainerLayerUpdatedMessage(BarcodeContainerLayerUpdatedMessage message)
        {
            Type = message.Type;
        }
    }
}
