/*
 * The CODE128 option panel, keyed to BarcodeType.CODE128 for selection matching.
 */
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common.CommonEnum;

namespace Cyrerio.ViewModel
{
    public class Code128OptionMenuViewModel : BaseBarcodeOptionMenuViewModel
    {
        public Code128OptionMenuViewModel(IMessenger messenger) : base(messenger, BarcodeType.CODE128) { }
    }
}
