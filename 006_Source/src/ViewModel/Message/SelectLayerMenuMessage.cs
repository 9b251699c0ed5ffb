using System;

namespace Cyrerio.ViewModel.Message
{
    public class SelectLayerMenuMessage<TEnum> : BaseMessage where TEnum : Enum
    {
        public SelectLayerMenuMessage()
        {
        }

        public TEnum LayerType { get; }
    }
}
