/*
 * A view model base that adds nothing to BaseViewModel beyond the messenger constructor.
 */
using GalaSoft.MvvmLight.Messaging;

namespace Cyrerio.ViewModel
{
    public class BaseBarcodeInfoMenuViewModel : BaseViewModel
    {
        public BaseBarcodeInfoMenuViewModel(IMessenger messenger) : base(messenger) { }
    }
}
