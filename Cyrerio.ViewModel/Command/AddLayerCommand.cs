/*
 * Undoable command that adds a layer. Execute turns the stored layer model into a view model
 * through the supplied factory and appends it to the shared layer list. UnExecute finds that entry
 * again by the model's hash code, then disposes and removes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyrerio.Model;
using Cyrerio.ViewModel.Common;

namespace Cyrerio.ViewModel.Command
{
    public class AddLayerCommand : BaseLayerCommand
    {
        private Func<BaseLayerModel, ILayerViewModel<BaseLayerModel>> _createLayer;
        private BaseLayerModel _layerModel;

        public AddLayerCommand(
            IList<ILayerViewModel<BaseLayerModel>> layers,
            Func<BaseLayerModel, ILayerViewModel<BaseLayerModel>> createLayer,
            BaseLayerModel layerModel)
            : base(layers)
        {
            _createLayer = createLayer;
            _layerModel = layerModel;
        }

        public override void Execute()
        {
            Layers.Add(_createLayer.Invoke(_layerModel));
        }

        public override void UnExecute()
        {
            // Only the model's hash code is compared, so the first layer whose model hashes the
            // same is the one removed.
            var layer = Layers.FirstOrDefault(t => t.LayerModel.GetHashCode() == _layerModel.GetHashCode());
            layer.Dispose();
            Layers.Remove(layer);
        }

        public override void Dispose()
        {
            // Clearing the model and the factory lets a disposed command stop holding them.
            _layerModel = null;
            _createLayer = null;
            base.Dispose();
        }
    }
}
