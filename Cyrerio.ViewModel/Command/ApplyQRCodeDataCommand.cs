/*
 * Undoable edit of a QR code layer's dimension, type, data and error-correction level. The
 * constructor takes the current values from the model and the requested ones from the message, so
 * it must be built before the change is applied. Execute applies the new set to the view model
 * found by the model's hash code, and UnExecute restores the old set.
 */
using System.Collections.Generic;
using Cyrerio.Common;
using Cyrerio.Common.CommonEnum;
using Cyrerio.Model;
using Cyrerio.ViewModel.Common;
using Cyrerio.ViewModel.Message;

namespace Cyrerio.ViewModel.Command
{
    public class ApplyQRCodeDataCommand : BaseLayerCommand
    {
        private int _layerHashCode;
        private BarcodeDimension _oldDimension;
        private BarcodeType _oldType;
        private string _oldData;
        private ECCLevel _oldECCLevel;
        private BarcodeDimension _newDimension;
        private BarcodeType _newType;
        private string _newData;
        private ECCLevel _newECCLevel;

        public ApplyQRCodeDataCommand(IList<ILayerViewModel<BaseLayerModel>> layers, BarcodeContainerLayerModel model, ApplyQRCodeDataMessage message)
            : base(layers)
        {
            // Only the hash code is stored, and each call looks the layer up again.
            _layerHashCode = model.GetHashCode();

            _oldDimension = model.BaseBarcodeLayer.Dimension;
            _oldType = model.BaseBarcodeLayer.BarcodeType;
            _oldData = model.BaseBarcodeLayer.Data;
            _oldECCLevel = model.GetQRCodeLayer().ECCLevel;
            _newDimension = message.Dimension;
            _newType = message.Type;
            _newData = message.Data;
            _newECCLevel = message.ECCLevel;
        }

        public override void Execute()
        {
            // Skipped when no layer matches or the match is not a barcode container view model.
            if (GetLayer(_layerHashCode) is BarcodeContainerLayerViewModel layer)
            {
                layer.Dimension = _newDimension;
                layer.Type = _newType;
                layer.Data = _newData;
                // The ECC level is written on the QR code layer model itself, not through a view
                // model property.
                layer.GetQRCodeLayerModel().ECCLevel = _newECCLevel;
            }
        }

        public override void UnExecute()
        {
            if (GetLayer(_layerHashCode) is BarcodeContainerLayerViewModel layer)
            {
                layer.Dimension = _oldDimension;
                layer.Type = _oldType;
                layer.Data = _oldData;
                layer.GetQRCodeLayerModel().ECCLevel = _oldECCLevel;
            }
        }
    }
}
