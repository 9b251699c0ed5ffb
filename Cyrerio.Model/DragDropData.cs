/*
 * Immutable pair of a drag-drop kind and an untyped payload, set through the constructor.
 */
using Cyrerio.Common.CommonEnum;

namespace Cyrerio.Model
{
    public struct DragDropData
    {
        public DragDropData(DragDropInfo.Type type, object value)
        {
            Type = type;
            Value = value;
        }

        public DragDropInfo.Type Type { get; }

        public object Value { get; }
    }
}
