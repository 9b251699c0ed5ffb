/*
 * A shared base for the barcode option panels, keyed by BarcodeType. The option menu matches that
 * key against the selected type. It adds a CurrentLength property that raises change
 * notifications.
 */
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common.CommonEnum;

namespace Cyrerio.ViewModel
{
    public abstract class BaseOptionMenuViewModel : BaseMenuViewModel<BarcodeType>
    {
        private int _currentLength;

        public BaseOptionMenuViewModel(IMessenger messenger, BarcodeType barcodeType) : base(messenger, barcodeType) { }


        #region PublicProperties
        public int CurrentLength
        {
            get => _currentLength;
            set => Set(ref _currentLength, value);
        }
        #endregion
    }
}
