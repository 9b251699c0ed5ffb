/*
 * Records a move, resize or rotation of a layer as an undoable step. The constructor stores the
 * differences between the event arguments and the layer model's X, Y, Width, Height and Angle.
 * Execute adds these differences to the LayerModel of the layer found by hash code, and UnExecute
 * subtracts them.
 */
using Cyrerio.Define.EventArgsFilter;
using Cyrerio.Model;
using System.Collections.Generic;

namespace Cyrerio.ViewModel.Command
{
    public class TransformChangedCommand : BaseLayerCommand
    {
        private readonly int _layerHashCode;
        private readonly double deltaX;
        private readonly double deltaY;
        private readonly double deltaWidth;
        private readonly double deltaHeight;
        private readonly double deltaAngle;

        public TransformChangedCommand(IList<ILayerViewModel<BaseLayerModel>> layers, BaseLayerModel layerModel, IFilterTransformChangedEventArgs eventArgs) : base(layers)
        {
            this._layerHashCode = layerModel.GetHashCode();
            this.deltaX = eventArgs.X - layerModel.X;
            this.deltaY = eventArgs.Y - layerModel.Y;
            this.deltaWidth = eventArgs.Width - layerModel.Width;
            this.deltaHeight = eventArgs.Height - layerModel.Height;
            // Angle is a plain difference with no wrapping. Going from Angle 30 to 75 gives
            // deltaAngle 45, and undoing subtracts 45 again.
            this.deltaAngle = eventArgs.Angle - layerModel.Angle;
        }

        public override void Execute()
        {
            var layer = GetLayer(this._layerHashCode);
            if (layer != null)
            {
                // Unlike the image commands, this writes to the layer model rather than to view
                // model properties.
                layer.LayerModel.X += deltaX;
                layer.LayerModel.Y += deltaY;
                layer.LayerModel.Width += deltaWidth;
                layer.LayerModel.Height += deltaHeight;
                layer.LayerModel.Angle += deltaAngle;
            }
        }

        public override void UnExecute()
        {
            var layer = GetLayer(this._layerHashCode);
            if (layer != null)
            {
                layer.LayerModel.X -= deltaX;
                layer.LayerModel.Y -= deltaY;
                layer.LayerModel.Width -= deltaWidth;
                layer.LayerModel.Height -= deltaHeight;
                layer.LayerModel.Angle -= deltaAngle;
            }
        }
    }
}
