using System;

namespace Cyrerio.Define.EventArgsFilter
{
    /// <summary>
    /// <see cref="IFilterKeyEventArgs"/>
    /// </summary>
    public interface IFilterKeyEventArgs : IBaseFilterEventArgs, System.IDisposable
    {
        /// <summary>
        /// 컨트롤(ctrl) 키 입력 여부
        /// </summary>
        bool IsPressCtrl { get; }

        /// <summary>
        /// 쉬프트(shift)키 입력 여부
        /// </summary>
        bool IsPressShift { get; }

        /// <summary>
        /// 컨트롤 쉬프트(ctrl + shift) 키 입력 여부
        /// </summary>
        bool IsPressCtrlShift { get; }

        /// <summary>
        /// 입력항목
        /// </summary>
        ConsoleKey Key { get; }
    }
}
