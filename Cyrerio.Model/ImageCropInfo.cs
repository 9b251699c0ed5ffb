/*
 * Immutable pair of a crop rectangle and a ratio point, set through the constructor.
 */
using Cyrerio.Define.Data;

namespace Cyrerio.Model
{
    public struct ImageCropInfo
    {
        public ImageCropInfo(IRect cropArea, IPoint cropRatio)
        {
            CropArea = cropArea;
            CropRatio = cropRatio;
        }

        public IRect CropArea { get; }

        public IPoint CropRatio { get; }
    }
}
