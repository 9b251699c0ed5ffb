/*
 * Undoable lock toggle for one layer, found by its model's hash code.
 */
using System.Collections.Generic;
using Cyrerio.Model;
using Cyrerio.ViewModel.Common;

namespace Cyrerio.ViewModel.Command
{
    public class ChangeIsLockedCommand : BaseLayerCommand
    {
        private readonly int _layerHashCode;

        public ChangeIsLockedCommand(IList<ILayerViewModel<BaseLayerModel>> layers, BaseLayerModel layerModel)
            : base(layers)
        {
            _layerHashCode = layerModel.GetHashCode();
        }

        public override void Execute()
        {
            // Execute and UnExecute both flip IsLocked, because a toggle undoes itself: false
            // becomes true, and undo turns it back to false. A missing layer is skipped.
            var layer = GetLayer(_layerHashCode);
            if (layer != null)
                layer.LayerModel.IsLocked = !layer.LayerModel.IsLocked;
        }

        public override void UnExecute()
        {
            var layer = GetLayer(_layerHashCode);
            if (layer != null)
                layer.LayerModel.IsLocked = !layer.LayerModel.IsLocked;
        }
    }
}
