/*
 * Tab header bound to a main content type. Selecting the tab, for example through its selection
 * command, raises MenuSelected with that content type.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

namespace Cyrerio.ViewModel
{
    public abstract class BaseTabViewModel : BaseMenuViewModel<MainContentType>
    {
        public BaseTabViewModel(IMessenger messenger, MainContentType mainContentType)
            : base(messenger, mainContentType)
        {
        }

        protected override void OnIsSelectedChanged(bool isSelected)
        {
            if (isSelected)
            {
                // Only the change to selected raises it; selecting a tab that is already selected
                // does nothing.
                this.OnMenuSelected(this.MenuType);
            }
        }

        public RelayCommand OnTabSelectionCommand => new RelayCommand(() => this.IsSelected = true);
    }
}
