/*
 * Replaces the picture of an image layer as an undoable step. The constructor keeps both sources
 * and both crop areas, plus the size differences between the new model and the target. Execute
 * swaps in the new source, adds the differences and sets the new crop area. UnExecute does the
 * reverse.
 */
using Cyrerio.Define.Data;
using Cyrerio.Model;
using System.Collections.Generic;

namespace Cyrerio.ViewModel.Command
{
    public class ReplaceImageCommand : BaseLayerCommand
    {
        private int _layerHashCode;
        private IRect _oldCropArea;
        private IRect _newCropArea;
        private byte[] _oldSource;
        private byte[] _newSource;
        private double _deltaWidth;
        private double _deltaHeight;
        private double _deltaOriginalWidth;
        private double _deltaOriginalHeight;

        /// <summary>
        /// Only sizes change, not position. Example: target Width 200 and new Width 150 give
        /// _deltaWidth -50, so Execute makes the layer 150 wide and UnExecute makes it 200 again.
        /// </summary>
        public ReplaceImageCommand(IList<ILayerViewModel<BaseLayerModel>> layers, ImageLayerModel targetModel, ImageLayerModel newModel) : base(layers)
        {
            _layerHashCode = targetModel.GetHashCode();
            _oldCropArea = targetModel.CropArea;
            _newCropArea = newModel.CropArea;
            // The byte arrays are held by reference, so later changes to those arrays also change
            // what Execute and UnExecute put back.
            _oldSource = targetModel.Source;
            _newSource = newModel.Source;
            _deltaWidth = newModel.Width - targetModel.Width;
            _deltaHeight = newModel.Height - targetModel.Height;
            _deltaOriginalWidth = newModel.OriginalWidth - targetModel.OriginalWidth;
            _deltaOriginalHeight = newModel.OriginalHeight - targetModel.OriginalHeight;
        }

        public override void Execute()
        {
            if (GetLayer(_layerHashCode) is ImageLayerViewModel layer)
            {
                layer.Source = this._newSource;
                layer.Width += _deltaWidth;
                layer.Height += _deltaHeight;
                layer.OriginalWidth += _deltaOriginalWidth;
                layer.OriginalHeight += _deltaOriginalHeight;
                layer.CropArea = this._newCropArea;
            }
        }

        public override void UnExecute()
        {
            if (GetLayer(_layerHashCode) is ImageLayerViewModel layer)
            {
                layer.Source = this._oldSource;
                layer.Width -= _deltaWidth;
                layer.Height -= _deltaHeight;
                layer.OriginalWidth -= _deltaOriginalWidth;
                layer.OriginalHeight -= _deltaOriginalHeight;
                layer.CropArea = this._oldCropArea;
            }
        }
    }
}
