/*
 * The QR option panel, keyed to BarcodeType.QR. Its command writes the chosen error correction
 * level into ECCLevel, and the inherited setter broadcasts it to the data input view model.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common.CommonEnum;

namespace Cyrerio.ViewModel
{
    public class QRCodeOptionMenuViewModel : BaseQRCodeOptionMenuViewModel
    {
        public QRCodeOptionMenuViewModel(IMessenger messenger) : base(messenger, BarcodeType.QR) { }

        #region Commands
        public RelayCommand<ECCLevel> OnECCLevelSelectionChangedCommand
        {
            get => new RelayCommand<ECCLevel>((eccLevel) =>
            {
                ECCLevel = eccLevel;
            });
        }
        #endregion
    }
}
