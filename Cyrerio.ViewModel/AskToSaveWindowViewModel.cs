/*
 * Asks whether to save before going on. Each of the three commands records a SaveAsReturnType,
 * raises ReturnButtonSelected and closes the window through the base class. Callers can read the
 * choice from the event or from ReturnType.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common.Properties;
using Cyrerio.Define;

namespace Cyrerio.ViewModel
{
    public class AskToSaveWindowViewModel : BaseMessageWindowViewModel<SaveAsReturnType>, ICancel
    {


        public AskToSaveWindowViewModel(IMessenger messenger) : base(messenger)
        {
        }

        public override string Title => Languages.Menu_Warning;

        public RelayCommand OnSaveCommand
        {
            get => new RelayCommand(() =>
            {
                InvokeReturnButtonSelectedEvent(SaveAsReturnType.Save);
            });
        }
        public RelayCommand OnNotSaveCommand
        {
            get => new RelayCommand(() =>
            {
                InvokeReturnButtonSelectedEvent(SaveAsReturnType.NotSave);
            });
        }
        public RelayCommand OnCancelCommand
        {
            get => new RelayCommand(() =>
            {
                // Cancel is reported like the other choices, but closing the window any other way
                // leaves ReturnType at its default value.
                InvokeReturnButtonSelectedEvent(SaveAsReturnType.Cancel);
            });
        }
    }
}
