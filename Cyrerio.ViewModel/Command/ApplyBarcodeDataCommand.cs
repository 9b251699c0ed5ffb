/*
 * Undoable edit of a barcode container layer's dimension, type, data and caption visibility. The
 * constructor takes the current values from the model and the requested ones from the message, so
 * it must be built before the change is applied. Execute writes the new set onto the matching view
 * model and UnExecute writes the old set back.
 */
using System.Collections.Generic;
using Cyrerio.Common;
using Cyrerio.Common.CommonEnum;
using Cyrerio.Model;
using Cyrerio.ViewModel.Common;
using Cyrerio.ViewModel.Message;

namespace Cyrerio.ViewModel.Command
{
    public class ApplyBarcodeDataCommand : BaseLayerCommand
    {
        private int _layerHashCode;
        private BarcodeDimension _oldDimension;
        private BarcodeType _oldType;
        private string _oldData;
        private bool _oldIsCaptionVisible;
        private BarcodeDimension _newDimension;
        private BarcodeType _newType;
        private string _newData;
        private bool _newIsCaptionVisible;

        public ApplyBarcodeDataCommand(IList<ILayerViewModel<BaseLayerModel>> layers, BarcodeContainerLayerModel model, ApplyBarcodeDataMessage message)
            : base(layers)
        {
            // Only the hash code is kept, so the layer is looked up again on every call and a
            // newer view model wrapping the same model is still found.
            _layerHashCode = model.GetHashCode();

            _oldDimension = model.BaseBarcodeLayer.Dimension;
            _oldType = model.BaseBarcodeLayer.BarcodeType;
            _oldData = model.BaseBarcodeLayer.Data;
            _oldIsCaptionVisible = model.GetBarcodeLayer().IsCaptionVisible;
            _newDimension = message.Dimension;
            _newType = message.Type;
            _newData = message.Data;
            _newIsCaptionVisible = message.IsCaptionVisible;
        }

        public override void Execute()
        {
            // Nothing changes when no layer matches or the match is not a barcode container view
            // model.
            if (GetLayer(_layerHashCode) is BarcodeContainerLayerViewModel layer)
            {
                layer.Dimension = _newDimension;
                layer.Type = _newType;
                layer.Data = _newData;
                // Caption visibility goes straight to the barcode layer model, while the other
                // three values go through view model properties.
                layer.GetBarcodeLayerModel().IsCaptionVisible = _newIsCaptionVisible;
            }
        }

        public override void UnExecute()
        {
            if (GetLayer(_layerHashCode) is BarcodeContainerLayerViewModel layer)
            {
                layer.Dimension = _oldDimension;
                layer.Type = _oldType;
                layer.Data = _oldData;
                layer.GetBarcodeLayerModel().IsCaptionVisible = _oldIsCaptionVisible;
            }
        }
    }
}
