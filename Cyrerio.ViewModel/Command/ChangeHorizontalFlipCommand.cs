/*
 * Toggles an image layer's horizontal flip as an undoable step. Execute and UnExecute both look
 * the layer up through GetLayer by the stored hash code and invert the flag, so each call reverses
 * the one before.
 */
using Cyrerio.Model;
using System.Collections.Generic;

namespace Cyrerio.ViewModel.Command
{
    public class ChangeHorizontalFlipCommand : BaseLayerCommand
    {
        private int _hashCode;

        public ChangeHorizontalFlipCommand(IList<ILayerViewModel<BaseLayerModel>> layers, int hashCode) : base(layers)
        {
            this._hashCode = hashCode;
        }

        public override void Execute()
        {
            var layer = GetLayer(_hashCode) as ImageLayerViewModel;
            // Layers that are not an ImageLayerViewModel are skipped.
            if(layer != null)
            {
                layer.HorizontalFlip = !layer.HorizontalFlip;
            }
        }

        public override void UnExecute()
        {
            var layer = GetLayer(_hashCode) as ImageLayerViewModel;
            if (layer != null)
            {
                layer.HorizontalFlip = !layer.HorizontalFlip;
            }
        }
    }
}
