/*
 * Base for messages aimed at one layer, identified by the integer hash code passed in.
 */
namespace Cyrerio.ViewModel.Message
{
    public class BaseLayerMessage
    {
        public int LayerHashCode { get; }

        public BaseLayerMessage(int layerHashCode)
        {
            LayerHashCode = layerHashCode;
        }
    }
}
