using System;
using Cyrerio.Define.Data;

namespace Cyrerio.Define.EventArgsFilter
{
    /// <summary>
    /// ImageFilterControl 폼에서 CropArea 가 변경되었을 때 사용하는 Args Filter
    /// </summary>
    public interface IFilterImageCropAreaChangedArgs : IDisposable
    {
        /// <summary>
        /// UpdatePreview
        /// </summary>
        bool UpdatePreview { get; }

        /// <summary>
        /// CropArea
        /// </summary>
        IRect CropArea { get; }

        /// <summary>
        /// CropRatio
        /// </summary>
        IPoint CropRatio { get; }
    }
}
