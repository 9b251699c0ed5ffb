/*
 * Undoable move of one layer by a signed offset in the layer list. The layer is found by its
 * model's hash code on each call, so Execute and UnExecute both work from its current position.
 */
using System;
using System.Collections.Generic;
using Cyrerio.Model;
using System.Linq;
using Cyrerio.ViewModel.Common;

namespace Cyrerio.ViewModel.Command
{
    public class SwapLayerCommand : BaseLayerCommand
    {
        private readonly int _layerHashCode;
        private readonly int _deltaIndex;

        public SwapLayerCommand(
            IList<ILayerViewModel<BaseLayerModel>> layers,
            BaseLayerModel model,
            int deltaIndex)
            : base(layers)
        {
            _layerHashCode = model.GetHashCode();
            _deltaIndex = deltaIndex;
        }

        public override void Execute()
        {
            var oldIndex = IndexOf(Layers, _layerHashCode);
            var layer = Layers[oldIndex];
            Layers.RemoveAt(oldIndex);
            // For example, a layer at index 2 with offset -1 is removed and reinserted at 1;
            // UnExecute then finds it at 1 and puts it back at 2. The target index must lie within
            // the list after the removal.
            Layers.Insert(oldIndex + _deltaIndex, layer);
        }

        public override void UnExecute()
        {
            var oldIndex = IndexOf(Layers, _layerHashCode);
            var layer = Layers[oldIndex];
            Layers.RemoveAt(oldIndex);
            Layers.Insert(oldIndex - _deltaIndex, layer);
        }

        private int IndexOf(IList<ILayerViewModel<BaseLayerModel>> layers, int layerHashCode)
        {
            return layers.Select((Layer, Index) => new { Layer, Index })
                .First(item => item.Layer.LayerModel.GetHashCode() == layerHashCode).Index;
        }
    }
}
