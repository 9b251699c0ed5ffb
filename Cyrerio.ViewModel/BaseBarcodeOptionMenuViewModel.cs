/*
 * Adds a caption visibility switch to the 1D barcode option panels. Every change is broadcast as
 * IsCaptionVisibleChangedMessage so that the layer model picks it up.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common.CommonEnum;
using Cyrerio.ViewModel.Message;

namespace Cyrerio.ViewModel
{
    public abstract class BaseBarcodeOptionMenuViewModel : BaseOptionMenuViewModel
    {
        /// <summary>
        /// Captions start visible until a saved layer or the checkbox changes this.
        /// </summary>
        private bool _isCaptionVisible = true;

        public BaseBarcodeOptionMenuViewModel(IMessenger messenger, BarcodeType barcodeType) : base(messenger, barcodeType) { }

        #region PublicProperties
        public bool IsCaptionVisible
        {
            get => _isCaptionVisible;
            set
            {
                Set(ref _isCaptionVisible, value);
                // Sent on every assignment, even an unchanged one, because it does not depend on
                // the result of Set.
                MessengerInstance.Send(new IsCaptionVisibleChangedMessage(value));
            }
        }
        #endregion

        #region Commands
        public RelayCommand<bool> OnCheckedChangedCommand
        {
            // The bound checkbox passes its checked state, which goes through the property setter
            // so that the message is sent.
            get => new RelayCommand<bool>((isChecked) =>
            {
                IsCaptionVisible = isChecked;
            });
        }
        #endregion
    }
}
