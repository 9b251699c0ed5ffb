/*
 * Message wrapping an IFilterTextLayerUpdatedEventArgs instance, stored by reference and exposed
 * unchanged as EventArgs.
 */
using Cyrerio.Define.EventArgsFilter;

namespace Cyrerio.ViewModel.Message
{
    public class TextLayerUpdatedMessage : BaseMessage
    {
        public TextLayerUpdatedMessage(IFilterTextLayerUpdatedEventArgs eventArgs)
        {
            EventArgs = eventArgs;
        }

        public IFilterTextLayerUpdatedEventArgs EventArgs { get; }
    }
}
