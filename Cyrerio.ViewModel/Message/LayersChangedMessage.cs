/*
 * Message carrying the current LayerInfo array; the array reference is stored, not copied.
 */
using Cyrerio.Model;

namespace Cyrerio.ViewModel.Message
{
    public class LayersChangedMessage : BaseMessage
    {
        public LayerInfo[] LayerInfos { get; }

        public LayersChangedMessage(LayerInfo[] layerInfos)
        {
            LayerInfos = layerInfos;
        }
    }
}
