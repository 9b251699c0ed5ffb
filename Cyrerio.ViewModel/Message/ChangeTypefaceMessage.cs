/*
 * Immutable message carrying the name of the typeface to switch to.
 */
namespace Cyrerio.ViewModel.Message
{
    public class ChangeTypefaceMessage : BaseMessage
    {
        public ChangeTypefaceMessage(string typefaceName)
        {
            TypefaceName = typefaceName;
        }

        public string TypefaceName { get; }
    }
}
