using Cyrerio.Define.Data;

namespace Cyrerio.Define.EventArgsFilter
{
    /// <summary>
    /// ImageFilterAdorner 폼에서 Id 와 Item 이 변경되었을 때 사용하는 Args Filter
    /// </summary>
    public interface IFilterAdornerInfoChangedArgs
    {
        /// <summary>
        /// UpdatePreview
        /// </summary>
        bool UpdatePreview { get; }

        /// <summary>
        /// Size
        /// </summary>
        ISize Size { get; }

        /// <summary>
        /// Point
        /// </summary>
        IPoint Point { get; }

        /// <summary>
        /// RotateAngle
        /// </summary>
        double RotateAngle { get; }
    }
}
