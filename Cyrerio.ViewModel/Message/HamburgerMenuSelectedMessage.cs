/*
 * Message carrying which HamburgerMenuType entry was selected, fixed when the message is built.
 */
namespace Cyrerio.ViewModel.Message
{
    public class HamburgerMenuSelectedMessage : BaseMessage
    {
        public HamburgerMenuType SelectedMenuType { get; }

        public HamburgerMenuSelectedMessage(HamburgerMenuType selectedMenuType)
        {
            SelectedMenuType = selectedMenuType;
        }
    }
}
