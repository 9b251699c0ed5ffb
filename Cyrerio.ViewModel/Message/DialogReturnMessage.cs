/*
 * Message carrying one DialogReturnType, set at construction, as a dialog's result.
 */
namespace Cyrerio.ViewModel.Message
{
    public class DialogReturnMessage : BaseMessage
    {
        public DialogReturnType Return { get; }

        public DialogReturnMessage(DialogReturnType returnType)
        {
            Return = returnType;
        }
    }
}
