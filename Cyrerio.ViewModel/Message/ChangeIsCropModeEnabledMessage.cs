/*
 * Message carrying one flag to turn crop mode on or off, fixed at construction.
 */
namespace Cyrerio.ViewModel.Message
{
    public class ChangeIsCropModeEnabledMessage : BaseMessage
    {
        public bool IsCropModeEnabled { get; }

        public ChangeIsCropModeEnabledMessage(bool isCropModeEnabled)
        {
            IsCropModeEnabled = isCropModeEnabled;
        }
    }
}
