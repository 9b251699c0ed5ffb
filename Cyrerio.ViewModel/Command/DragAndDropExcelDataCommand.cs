/*
 * Records dropped sheet data on a linked data layer as an undoable step. The constructor captures
 * the layer's current Data and ColumnIndex as the old state. Execute sets the new column index and
 * calls ChangeData with the new data, and UnExecute does the same with the old values.
 */
using Cyrerio.Model;
using System.Collections.Generic;

namespace Cyrerio.ViewModel.Command
{
    public class DragAndDropExcelDataCommand : BaseLayerCommand
    {
        private readonly int _layerHashCode;
        private readonly int _oldColumnIndex;
        private readonly int _newColumnIndex;
        private readonly string _oldData;
        private readonly string _newData;

        public DragAndDropExcelDataCommand(IList<ILayerViewModel<BaseLayerModel>> layers, int layerHashCode, string newData, int columnIndex) : base(layers)
        {
            _layerHashCode = layerHashCode;
            var linkedLayer = GetLayer(layerHashCode) as ILinkedDataLayer;
            // If the hash code does not give an ILinkedDataLayer, every field except the hash code
            // keeps its default: null strings and index 0.
            if (linkedLayer != null)
            {
                _oldData = linkedLayer.Data;
                _newData = newData;
                _oldColumnIndex = linkedLayer.ColumnIndex;
                _newColumnIndex = columnIndex;
            }
        }

        public override void Execute()
        {
            var linkedLayer = GetLayer(_layerHashCode) as ILinkedDataLayer;
            if (linkedLayer != null)
            {
                linkedLayer.ColumnIndex = _newColumnIndex;
                linkedLayer.ChangeData(_newData);
            }
        }

        public override void UnExecute()
        {
            var linkedLayer = GetLayer(_layerHashCode) as ILinkedDataLayer;
            if (linkedLayer != null)
            {
                linkedLayer.ColumnIndex = _oldColumnIndex;
                linkedLayer.ChangeData(_oldData);
            }
        }
    }
}
