/*
 * One row of the layer list, tied to a layer by LayerHashCode. Clicking an unselected row
 * broadcasts a SelectLayerMessage with that hash code. The unlock command broadcasts a
 * ChangeIsLockedMessage with false.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.ViewModel.Message;

namespace Cyrerio.ViewModel
{
    public class LayerListItemViewModel : BaseMenuViewModel
    {
        private bool _isLocked;

        /// <summary>
        /// Runs when the row is collected, unregistering it from the messenger and cleaning up;
        /// nothing else in this class does either.
        /// </summary>
        ~LayerListItemViewModel()
        {
            MessengerInstance.Unregister(this);
            Cleanup();
        }
        public LayerListItemViewModel(IMessenger messenger) :
            base(messenger)
        {
        }

        public int LayerHashCode { get; set; }
        public bool IsLocked
        {
            get => _isLocked;
            set => Set(ref _isLocked, value);
        }
        public RelayCommand OnClickedCommand
        {
            get => new RelayCommand(() =>
            {
                // Clicking a row that is already selected sends nothing.
                if (!IsSelected)
                {
                    MessengerInstance.Send(new SelectLayerMessage(LayerHashCode));
                }
            });
        }
        public RelayCommand OnUnlockCommand
        {
            get => new RelayCommand(() =>
            {
                MessengerInstance.Send(new ChangeIsLockedMessage(false));
            });
        }
    }
}
