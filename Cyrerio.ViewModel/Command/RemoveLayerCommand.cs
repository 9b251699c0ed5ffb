/*
 * Undoable layer removal. The constructor records the layer's position. Execute disposes and
 * removes the matching view model. UnExecute builds a fresh view model from the stored model
 * through the factory and inserts it at the recorded position.
 */
using System;
using System.Collections.Generic;
using Cyrerio.Model;
using System.Linq;
using Cyrerio.ViewModel.Common;

namespace Cyrerio.ViewModel.Command
{
    public class RemoveLayerCommand : BaseLayerCommand
    {
        private readonly Func<BaseLayerModel, ILayerViewModel<BaseLayerModel>> _createLayer;
        private readonly BaseLayerModel _layerModel;
        private readonly int _index = -1;

        public RemoveLayerCommand(
            IList<ILayerViewModel<BaseLayerModel>> layers,
            Func<BaseLayerModel, ILayerViewModel<BaseLayerModel>> createLayer,
            BaseLayerModel layerModel)
            : base(layers)
        {
            _createLayer = createLayer;
            _layerModel = layerModel;
            // First throws InvalidOperationException when no layer's model has the same hash code,
            // so the model must already be in the list when the command is built.
            _index = layers.Select((Layer, Index) => new { Layer, Index })
                .First(item => item.Layer.LayerModel.GetHashCode() == layerModel.GetHashCode()).Index;
        }

        public override void Execute()
        {
            if (_layerModel is BaseLayerModel layerModel)
            {
                var layer = Layers.FirstOrDefault(t => t.LayerModel.GetHashCode() == layerModel.GetHashCode());
                layer.Dispose();
                Layers.Remove(layer);
            }
        }

        public override void UnExecute()
        {
            if (_layerModel is BaseLayerModel layerModel)
            {
                // The reinserted entry is a new view model instance from the factory, not the one
                // that was disposed.
                Layers.Insert(_index, _createLayer(layerModel));
            }
        }
    }
}
