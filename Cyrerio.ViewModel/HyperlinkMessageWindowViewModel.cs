/*
 * Confirm-style message dialog view model that also holds link text and a NavigateUri for the
 * view.
 */
using GalaSoft.MvvmLight.Messaging;

namespace Cyrerio.ViewModel
{
    public class HyperlinkMessageWindowViewModel : MessageWindowViewModel
    {
        public HyperlinkMessageWindowViewModel(IMessenger messenger) : base(messenger)
        {
        }

        public string HyperlinkText { get; set; }

        public string NavigateUri { get; set; }
    }
}
