/*
 * Empty message whose arrival alone signals that history should be cleared.
 */
namespace Cyrerio.ViewModel.Message
{
    public class ClearHistoryMessage
    {
        public ClearHistoryMessage()
        {
        }
    }
}
