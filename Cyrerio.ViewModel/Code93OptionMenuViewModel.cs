/*
 * The CODE93 option panel, keyed to BarcodeType.CODE93 for selection matching.
 */
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common.CommonEnum;

namespace Cyrerio.ViewModel
{
    public class Code93OptionMenuViewModel : BaseBarcodeOptionMenuViewModel
    {
        public Code93OptionMenuViewModel(IMessenger messenger) : base(messenger, BarcodeType.CODE93) { }
    }
}
