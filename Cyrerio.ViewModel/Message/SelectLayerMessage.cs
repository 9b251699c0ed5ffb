/*
 * Message identifying the layer to select by its hash code.
 */
namespace Cyrerio.ViewModel.Message
{
    public class SelectLayerMessage
    {
        public int HashCode { get; }

        public SelectLayerMessage(int hashCode)
        {
            HashCode = hashCode;
        }
    }
}
