/*
 * Message carrying one flag that enables or disables the layer menu.
 */
namespace Cyrerio.ViewModel.Message
{
    public class ChangeLayerMenuEnabledMessage
    {
        public bool IsEnabled { get; }

        public ChangeLayerMenuEnabledMessage(bool isEnabled)
        {
            IsEnabled = isEnabled;
        }
    }
}
