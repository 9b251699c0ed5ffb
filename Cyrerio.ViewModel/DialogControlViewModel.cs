/*
 * Holds one button panel per dialog control type. DialogControlTypeChanged marks only the panel
 * whose MenuType matches the requested type as selected.
 */
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common.IoC;
using System.Collections.ObjectModel;

namespace Cyrerio.ViewModel
{
    public class DialogControlViewModel : BaseViewModel
    {
        public ObservableCollection<BaseMenuViewModel<DialogControlType>> DialogControls { get; }
            = new ObservableCollection<BaseMenuViewModel<DialogControlType>>();
        public DialogControlViewModel(IMessenger messenger) :
            base(messenger)
        {
            InitializeDialogControls();
        }
        private void InitializeDialogControls()
        {
            // Both panels are constructed with this view model as their IoC context. A
            // DialogControlType with no entry here leaves every panel unselected.
            DialogControls.Add(IoCProvider.Construct<ConfirmDialogControlViewModel>(this));
            DialogControls.Add(IoCProvider.Construct<ConfirmCancelDialogControlViewModel>(this));
        }
        public void DialogControlTypeChanged(DialogControlType dialogControlType)
        {
            foreach (var dialogControl in DialogControls)
            {
                dialogControl.IsSelected = dialogControl.MenuType == dialogControlType;
            }
        }
    }
}
