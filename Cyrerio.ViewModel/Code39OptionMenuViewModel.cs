/*
 * The CODE39 option panel, keyed to BarcodeType.CODE39 for selection matching.
 */
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common.CommonEnum;

namespace Cyrerio.ViewModel
{
    public class Code39OptionMenuViewModel : BaseBarcodeOptionMenuViewModel
    {
        public Code39OptionMenuViewModel(IMessenger messenger) : base(messenger, BarcodeType.CODE39) { }
    }
}
