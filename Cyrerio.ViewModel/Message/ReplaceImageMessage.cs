/*
 * Layer message carrying the image bytes that were replaced, keyed by the layer hash code.
 */
namespace Cyrerio.ViewModel.Message
{
    public class ReplaceImageMessage : BaseLayerMessage
    {
        public byte[] OldSource { get; }

        public ReplaceImageMessage(int layerHashCode, byte[] oldSource)
            : base(layerHashCode)
        {
            OldSource = oldSource;
        }
    }
}
