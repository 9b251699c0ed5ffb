/*
 * Lets other layers run work on the UI thread through MVVM Light's DispatcherHelper. Construction
 * initializes the helper with the dispatcher of the constructing thread, so the service must be
 * created on the UI thread before any other method is used. The methods differ only in whether the
 * caller blocks, runs inline or waits on a task.
 */
using System;
using System.Windows.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Threading;
using Cyrerio.Define;

namespace Cyrerio.UiModule.Helper
{
    /// <summary>
    /// Dispatcher服務。
    /// </summary>
    public class DispatcherService : IDispatcherService
    {
        public DispatcherService()
        {
            DispatcherHelper.Initialize();
        }

        public void Reset()
        {
            DispatcherHelper.Reset();
        }

        public void CheckBeginInvokeOnUI(Action action)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(action);
        }

        public T CheckInvokeOnUI<T>(Func<T> action)
        {
            var result = default(T);

            // When the caller is already on the UI thread, the delegate runs inline. Calling
            // Invoke from that thread would also work, but inline avoids the dispatcher round
            // trip.
            if (!DispatcherHelper.UIDispatcher.CheckAccess())
            {
                result = DispatcherHelper.UIDispatcher.Invoke(() => action.Invoke());
            }
            else
            {
                result = action.Invoke();
            }

            return result;
        }

        public void CheckInvokeOnUI(Action action)
        {
            if (!DispatcherHelper.UIDispatcher.CheckAccess())
            {
                DispatcherHelper.UIDispatcher.Invoke(action);
            }
            else
            {
                action.Invoke();
            }
        }

        public async Task RunAsync(Action action)
        {
            await DispatcherHelper.RunAsync(action);
        }

        public async Task<TResult> RunAsync<TResult>(Func<TResult> callback)
        {
            // A thread-pool task blocks on Invoke, so awaiting it yields the callback's result
            // without blocking the caller's thread.
            return await Task.Factory.StartNew(() => DispatcherHelper.UIDispatcher.Invoke(callback));
        }

        public TResult Invoke<TResult>(Func<TResult> callback)
        {
            return DispatcherHelper.UIDispatcher.Invoke<TResult>(callback);
        }

        /// <summary>
        /// Priorities are passed as ints so that callers need no WPF reference. The default
        /// SystemIdle runs the action only after nearly all other queued work.
        /// </summary>
        public void BeginInvoke(Action action, int dispatcherPriorityLevel = (int)DispatcherPriority.SystemIdle)
        {
            // Values that are not members of the enum are rejected. For example, 11 is above Send,
            // which is 10, so it throws.
            if (Enum.IsDefined(typeof(DispatcherPriority), dispatcherPriorityLevel))
            {
                DispatcherHelper.UIDispatcher.BeginInvoke(action, (DispatcherPriority)dispatcherPriorityLevel);
            }
            else
            {
                throw new ArgumentException($"{dispatcherPriorityLevel} is not contains in {typeof(DispatcherPriority).Name}");
            }
        }
    }
}
