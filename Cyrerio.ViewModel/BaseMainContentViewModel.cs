/*
 * Common base for the main screen's content view models; it passes the messenger and a
 * MainContentType on to the menu base.
 */
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.ViewModel.Message;

namespace Cyrerio.ViewModel
{
    public abstract class BaseMainContentViewModel : BaseMenuViewModel<MainContentType>
    {
        #region Constructors

        public BaseMainContentViewModel(IMessenger messenger, MainContentType contentType)
            : base(messenger, contentType)
        {
        }

        #endregion
    }
}
