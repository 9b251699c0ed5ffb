/*
 * Records an image crop as an undoable step. The constructor stores two sets of values: the
 * differences between the model's current position, size and original size and the values in the
 * CroppedMessage, and the old and new crop areas. Execute adds the differences to the layer found
 * by hash code and sets the new crop area. UnExecute subtracts them and restores the old area.
 */
using Cyrerio.Define.Data;
using Cyrerio.Model;
using Cyrerio.ViewModel.Message;
using System.Collections.Generic;

namespace Cyrerio.ViewModel.Command
{
    public class CropCommand : BaseLayerCommand
    {
        private int _hashCode;
        private IRect _oldCropArea;
        private IRect _newCropArea;
        private double _deltaX;
        private double _deltaY;
        private double _deltaWidth;
        private double _deltaHeight;
        private double _deltaOriginalWidth;
        private double _deltaOriginalHeight;

        private double _oldOriginalWidth
        {
            get;
        }

        private double _oldOriginalHeight
        {
            get;
        }

        private double _newOriginalWidth
        {
            get;
        }

        private double _newOriginalHeight
        {
            get;
        }
        /// <summary>
        /// Deltas are taken against the model as it is now, so the command must be built before the
        /// crop is written to the model. Example: model.X 10 and message.LocationX 4 give _deltaX
        /// -6, so Execute turns X 10 into 4 and UnExecute turns it back to 10.
        /// </summary>
        public CropCommand(IList<ILayerViewModel<BaseLayerModel>> layers, ImageLayerModel model, CroppedMessage message) : base(layers)
        {
            _hashCode = model.GetHashCode();
            _oldCropArea = model.CropArea;
            _newCropArea = message.CropArea;
            _deltaX = message.LocationX - model.X;
            _deltaY = message.LocationY - model.Y;
            // Width and height deltas come from the new crop area's size.
            _deltaWidth = message.CropArea.Width - model.Width;
            _deltaHeight = message.CropArea.Height - model.Height;
            _deltaOriginalWidth = message.OriginalWidth - model.OriginalWidth;
            _deltaOriginalHeight = message.OriginalHeight - model.OriginalHeight;
        }

        /// <summary>
        /// Because the deltas are relative, values come back right only if the layer has not
        /// changed in between. Commands on the same layer must therefore be undone in reverse
        /// order.
        /// </summary>
        public override void Execute()
        {
            if (GetLayer(_hashCode) is ImageLayerViewModel layer)
            {
                layer.X += _deltaX;
                layer.Y += _deltaY;
                layer.Width += _deltaWidth;
                layer.Height += _deltaHeight;
                layer.OriginalWidth += _deltaOriginalWidth;
                layer.OriginalHeight += _deltaOriginalHeight;
                layer.CropArea = _newCropArea;
            }
        }

        public override void UnExecute()
        {
            if (GetLayer(_hashCode) is ImageLayerViewModel layer)
            {
                layer.X -= _deltaX;
                layer.Y -= _deltaY;
                layer.Width -= _deltaWidth;
                layer.Height -= _deltaHeight;
                layer.OriginalWidth -= _deltaOriginalWidth;
                layer.OriginalHeight -= _deltaOriginalHeight;
                layer.CropArea = _oldCropArea;
            }
        }
    }
}
