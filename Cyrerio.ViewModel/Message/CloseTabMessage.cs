/*
 * Message naming, by string, the tab a receiver should close.
 */
namespace Cyrerio.ViewModel.Message
{
    public class CloseTabMessage : BaseMessage
    {
        public string TabName { get; }

        public CloseTabMessage(string tabName)
        {
            TabName = tabName;
        }
    }
}
