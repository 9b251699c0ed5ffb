/*
 * Dialog window whose buttons live in a child DialogControlViewModel. The constructor builds that
 * child and selects the panel for the given control type. Any DialogReturnMessage the window
 * receives becomes its ReturnButtonSelected event, which also closes it.
 */
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common.IoC;
using Cyrerio.Define;
using Cyrerio.ViewModel.Message;

namespace Cyrerio.ViewModel
{
    public abstract class BaseDialogWindowViewModel : BaseMessageWindowViewModel<DialogReturnType>
    {
        public BaseDialogWindowViewModel(IMessenger messenger, DialogControlType controlType) : base(messenger)
        {
            InitializeViewModel();
            // Must come after InitializeViewModel, because DialogControlView is null until that
            // call has run.
            DialogControlView.DialogControlTypeChanged(controlType);
        }

        protected override void OnRegisterMessage(IMessenger messenger)
        {
            messenger.Register<DialogReturnMessage>(this, OnDialogReturnMessage);
        }
        public DialogControlViewModel DialogControlView { get; private set; }
        private void InitializeViewModel()
        {
            DialogControlView = IoCProvider.Construct<DialogControlViewModel>(this);
        }
        private void OnDialogReturnMessage(DialogReturnMessage message)
        {
            InvokeReturnButtonSelectedEvent(message.Return);
        }
    }
}
