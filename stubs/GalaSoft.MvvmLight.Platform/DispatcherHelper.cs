// Stand-in for MvvmLight's WPF part (GalaSoft.MvvmLight.Platform, not served here): only the members this program calls.
using System;
using System.Windows.Threading;

namespace GalaSoft.MvvmLight.Threading
{
    public static class DispatcherHelper
    {
        public static Dispatcher UIDispatcher { get; private set; }

        // Call on the UI thread: remembers that thread's dispatcher.
        public static void Initialize()
        {
            UIDispatcher = Dispatcher.CurrentDispatcher;
        }

        public static void Reset()
        {
            UIDispatcher = null;
        }

        // Runs the action now when already on the UI thread, otherwise queues it there.
        public static void CheckBeginInvokeOnUI(Action action)
        {
            if (UIDispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                UIDispatcher.BeginInvoke(action);
            }
        }

        public static DispatcherOperation RunAsync(Action action)
        {
            return UIDispatcher.BeginInvoke(action);
        }
    }
}
