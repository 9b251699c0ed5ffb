/*
 * Message wrapping an IFilterTransformChangedEventArgs instance, stored by reference and exposed
 * unchanged as EventArgs.
 */
using Cyrerio.Define.EventArgsFilter;

namespace Cyrerio.ViewModel.Message
{
    public class TransformChangedMessage : BaseMessage
    {
        public TransformChangedMessage(IFilterTransformChangedEventArgs eventArgs)
        {
            EventArgs = eventArgs;
        }

        public IFilterTransformChangedEventArgs EventArgs { get; }
    }
}
