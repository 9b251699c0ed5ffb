using System;

namespace Cyrerio.Define.EventArgsFilter
{
    /// <summary>
    /// Rotate Angle 변경
    /// </summary>
    public interface IFilterAdornerRotateAngleChangedArgs : IDisposable
    {
        /// <summary>
        /// Rotation angle carried by this change notification.
        /// </summary>
        double RotateAngle { get; }
    }
}
