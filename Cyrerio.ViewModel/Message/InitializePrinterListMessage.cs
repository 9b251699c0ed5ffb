/*
 * Empty message; receiving it is the signal to rebuild the printer list.
 */
namespace Cyrerio.ViewModel.Message
{
    public class InitializePrinterListMessage : BaseMessage
    {
        public InitializePrinterListMessage()
        {
        }
    }
}
