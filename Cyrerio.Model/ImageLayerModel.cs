/*
 * Image layer holding raw image bytes, a crop area, and OriginalWidth and OriginalHeight alongside
 * the base geometry.
 */
using Cyrerio.Define.Data;

namespace Cyrerio.Model
{
    public class ImageLayerModel : BaseLayerModel
    {
        public byte[] Source { get; set; }

        public IRect CropArea { get; set; }

        public double OriginalWidth { get; set; }

        public double OriginalHeight { get; set; }

        /// <summary>
        /// The clone gets the same Source byte array, not a copy, so changing its bytes affects
        /// both layers.
        /// </summary>
        public override object Clone()
        {
            return new ImageLayerModel
            {
                X = X,
                Y = Y,
                Width = Width,
                Height = Height,
                Angle = Angle,
                Source = Source,
                CropArea = CropArea,
                OriginalWidth = OriginalWidth,
                OriginalHeight = OriginalHeight,
            };
        }
    }
}
