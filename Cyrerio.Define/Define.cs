using System;

namespace Cyrerio.Define
{
    /// <summary>
    /// Builder
    /// </summary>
    public interface IBuilder<T>
    {
        T Build();
    }

    /// <summary>
    /// 컨트롤을 제어한다
    /// </summary>
    public interface IControlManager
    {
        /// <summary>
        /// 컨트롤을 이미지 데이터로 변환한다
        /// </summary>
        System.Threading.Tasks.Task<byte[]> GetControlImageToBytesAsync(IControlViewModel controlViewModel);

        /// <summary>
        /// 컨트롤을 이미지 데이터로 변환한다
        /// </summary>
        byte[] GetControlImageToBytes(IControlViewModel controlViewModel);
    }

    /// <summary>
    /// 컨트롤 뷰모델
    /// </summary>
    public interface IControlViewModel
    {
        double Width { get; }
        double Height { get; }
    }

    /// <summary>
    /// Dispatcher Service
    /// </summary>
    public interface IDispatcherService
    {
        /// <summary>
        /// Service Reset
        /// </summary>
        void Reset();

        void CheckBeginInvokeOnUI(System.Action action);

        void CheckInvokeOnUI(System.Action action);

        /// <summary>
        /// UI Thread 에서 수행되도록 예약된 Action을 Async 수행합니다.
        /// </summary>
        /// <param name="action">Action</param>
        System.Threading.Tasks.Task RunAsync(System.Action action);

        /// <summary>
        /// UI Thread 에서 수행되도록 예약된 Action을 Async 수행합니다.
        /// </summary>
        /// <typeparam name="TResult">Expected Result Type</typeparam>
        /// <param name="func">Func</param>
        System.Threading.Tasks.Task<TResult> RunAsync<TResult>(System.Func<TResult> func);

        /// <summary>
        /// UI Thread 에서 수행되도록 예약된 Action을 Sync 수행합니다.
        /// </summary>
        /// <typeparam name="TResult">Expected Result Type</typeparam>
        /// <param name="func">Func</param>
        TResult Invoke<TResult>(System.Func<TResult> func);

        /// <summary>
        /// UI Thread 에서 수행되도록 예약된 Action을 수행합니다.
        /// </summary>
        /// <param name="action">Action</param>
        /// <param name="dispatcherPriorityLevel">수행 우선순위 (System.Windows.Threading.DispatcherPriority) 기본값 : 1</param>
        void BeginInvoke(System.Action action, int dispatcherPriorityLevel = 1);
    }

    /// <summary>
    /// WindowContext
    /// </summary>
    public interface IWindowContext : System.IDisposable
    {
        string Title { get; }
    }

    /// <summary>
    /// WindowService
    /// </summary>
    public interface IWindowService
    {
        /// <summary>
        /// WindowState 변경 이벤트
        /// </summary>
        event System.EventHandler<IWindowStateChangedEventArgs> WindowStateChanged;

        /// <summary>
        /// Window 가 열렸는지 여부
        /// </summary>
        bool IsOpened { get; }

        void DragMove();

        /// <summary>
        /// Normalize
        /// </summary>
        void SetNormal();

        void SetMinimize();

        void SetMaximize();

        void Show();

        void ShowDialog();

        void Hide();

        void Close();
    }

    /// <summary>
    /// WindowStateChanged 이벤트데이터
    /// </summary>
    public interface IWindowStateChangedEventArgs
    {
        /// <summary>
        /// Window 가 Normal 되었는지 여부
        /// </summary>
        bool IsNormal { get; }

        /// <summary>
        /// Window 가 Mimimized 되었는지 여부
        /// </summary>
        bool IsMinimized { get; }

        /// <summary>
        /// Window 가 Maximized 되었는지 여부
        /// </summary>
        bool IsMaximized { get; }
    }

    /// <summary>
    /// The three flags are independent; nothing enforces exactly one being true.
    /// </summary>
    public class WindowStateChangedEventArgs : IWindowStateChangedEventArgs
    {
        public bool IsNormal { get; }
        public bool IsMinimized { get; }
        public bool IsMaximized { get; }
        public WindowStateChangedEventArgs(bool isNormal, bool isMinimized, bool isMaximized)
        {
            IsNormal = isNormal;
            IsMinimized = isMinimized;
            IsMaximized = isMaximized;
        }
    }
}
