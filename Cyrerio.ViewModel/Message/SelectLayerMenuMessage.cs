/*
 * Generic message carrying a layer type from any enum, constrained by TEnum : Enum.
 */
using System;

namespace Cyrerio.ViewModel.Message
{
    public class SelectLayerMenuMessage<TEnum> : BaseMessage where TEnum : Enum
    {
        public SelectLayerMenuMessage(TEnum layerType)
        {
            LayerType = layerType;
        }

        public TEnum LayerType { get; }
    }
}
