/*
 * Adds a hook to the window's Win32 message processing and runs the view model's
 * OnDeviceChangedCommand for each WM_DEVICECHANGE message. Returning zero with handled left false
 * lets WPF process every message normally.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using Cyrerio.ViewModel;

namespace Cyrerio.Label.Views
{
    public partial class MainWindow : Window
    {
        private const int WM_DEVICECHANGE = 0x0219;

        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 장치 변경 (프린터 연결/해제) 을 뷰모델에 알린다
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // The window handle first exists here, so the hook cannot be added in the constructor.
            HwndSource.FromHwnd(new WindowInteropHelper(this).Handle)?.AddHook(WndProc);
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_DEVICECHANGE)
            {
                (DataContext as MainWindowViewModel)?.OnDeviceChangedCommand.Execute(null);
            }
            return IntPtr.Zero;
        }
    }
}
