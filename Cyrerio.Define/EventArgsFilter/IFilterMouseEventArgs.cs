using System;

namespace Cyrerio.Define.EventArgsFilter
{
    /// <summary>
    /// IFilterMouseEventArgs
    /// </summary>
    public interface IFilterMouseEventArgs : IBaseFilterEventArgs, System.IDisposable
    {
        /// <summary>
        /// 마우스 왼쪽 버튼의 눌림 여부
        /// </summary>
        bool IsLeftButtonPress { get; }

        /// <summary>
        /// 마우스 가운대 버튼의 눌림 여부
        /// </summary>
        bool IsWheelButtonPress { get; }

        /// <summary>
        /// 마우스 오른쪽 버튼의 눌림 여부
        /// </summary>
        bool IsRightButtonPress { get; }
    }
}
