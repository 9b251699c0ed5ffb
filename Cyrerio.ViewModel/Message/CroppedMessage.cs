/*
 * Message that copies a crop result from IFilterCroppedEventArgs, together with the target layer's
 * hash code, into read-only fields.
 */
using Cyrerio.Define.Data;
using Cyrerio.Define.EventArgsFilter;

namespace Cyrerio.ViewModel.Message
{
    public class CroppedMessage : BaseLayerMessage
    {
        public IRect CropArea { get; }
        public double LocationX { get; }
        public double LocationY { get; }
        public double OriginalWidth { get; }
        public double OriginalHeight { get; }

        /// <summary>
        /// eventArgs must be non-null; its properties are read once here, so later changes to the
        /// event args aren't reflected in these fields.
        /// </summary>
        public CroppedMessage(int layerHashCode, IFilterCroppedEventArgs eventArgs)
            : base(layerHashCode)
        {
            CropArea = eventArgs.CropArea;
            LocationX = eventArgs.LocationX;
            LocationY = eventArgs.LocationY;
            OriginalWidth = eventArgs.OriginalWidth;
            OriginalHeight = eventArgs.OriginalHeight;
        }
    }
}
