/*
 * Adds an error correction level to the QR option panels. Every assignment is broadcast as
 * ECCLevelChangedMessage, which the data input view model writes into the QR layer model.
 */
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common.CommonEnum;
using Cyrerio.ViewModel.Message;

namespace Cyrerio.ViewModel
{
    public abstract class BaseQRCodeOptionMenuViewModel : BaseOptionMenuViewModel
    {
        private ECCLevel _eccLevel;

        public BaseQRCodeOptionMenuViewModel(IMessenger messenger, BarcodeType barcodeType) : base(messenger, barcodeType) { }

        #region PublicProperties
        public ECCLevel ECCLevel
        {
            get => _eccLevel;
            set
            {
                Set(ref _eccLevel, value);
                // Sent even when Set found the value unchanged.
                MessengerInstance.Send(new ECCLevelChangedMessage(value));
            }
        }
        #endregion
    }
}
