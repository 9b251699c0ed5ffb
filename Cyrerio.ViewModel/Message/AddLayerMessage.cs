/*
 * Messages asking for a new layer of a given LayerType, optionally at an X, Y position; the
 * generic form adds a typed Data payload on top of those base fields.
 */
namespace Cyrerio.ViewModel.Message
{
    public class AddLayerMessage
    {
        public LayerType LayerType { get; }
        public double X { get; }
        public double Y { get; }

        /// <summary>
        /// X and Y stay 0 with this constructor, so receivers can't tell "no position" from an
        /// explicit origin.
        /// </summary>
        public AddLayerMessage(LayerType layerType)
        {
            LayerType = layerType;
        }

        public AddLayerMessage(LayerType layerType, double x, double y)
        {
            LayerType = layerType;
            X = x;
            Y = y;
        }
    }

    public class AddLayerMessage<TData> : AddLayerMessage
    {
        public TData Data { get; }

        public AddLayerMessage(LayerType layerType, TData data)
            : base(layerType)
        {
            Data = data;
        }

        public AddLayerMessage(LayerType layerType, double x, double y, TData data)
            : base(layerType, x, y)
        {
            Data = data;
        }
    }
}
