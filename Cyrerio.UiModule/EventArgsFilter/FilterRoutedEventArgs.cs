/*
 * Base wrapper that holds a WPF RoutedEventArgs. Derived filters cast EventArgs to their concrete
 * type, and Handled writes straight through to the WPF event.
 */
using System.Windows;
using Cyrerio.Define.EventArgsFilter;

namespace Cyrerio.UiModule.EventArgsFilter
{
    /// <summary>
    /// WPF RoutedEventArgs 를 뷰모델에 넘기는 필터
    /// </summary>
    public class FilterRoutedEventArgs : IFilterRoutedEventArgs, IBaseFilterEventArgs
    {
        public FilterRoutedEventArgs(RoutedEventArgs eventArgs)
        {
            EventArgs = eventArgs;
        }

        protected RoutedEventArgs EventArgs { get; private set; }

        public bool Handled
        {
            get => EventArgs.Handled;
            // Setting true marks the original event handled, so later routed handlers that skip
            // handled events are not called.
            set => EventArgs.Handled = value;
        }

        public void Dispose()
        {
        }
    }
}
