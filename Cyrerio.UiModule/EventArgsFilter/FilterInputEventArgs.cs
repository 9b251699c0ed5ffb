/*
 * Wrappers that expose WPF mouse, key, size, drag and cancel event arguments to view models
 * through IFilter* interfaces. Each wrapper reads from or writes to the wrapped WPF object on
 * every access. FilterEventArgsFactory picks the wrapper by runtime type. It tests derived types
 * before their bases, so a button event is not wrapped as a plain mouse event. Anything it does
 * not recognise is passed through unchanged. Drag wrappers also take the element that drop
 * positions are measured against.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Cyrerio.Define.EventArgsFilter;

namespace Cyrerio.UiModule.EventArgsFilter
{
    /// <summary>
    /// MouseEventArgs 필터
    /// </summary>
    public class FilterMouseEventArgs : FilterRoutedEventArgs, IFilterMouseEventArgs
    {
        public FilterMouseEventArgs(MouseEventArgs eventArgs) : base(eventArgs)
        {
        }

        /// <summary>
        /// The cast holds because the constructor accepts only a MouseEventArgs or a subclass of
        /// it.
        /// </summary>
        private MouseEventArgs MouseEventArgs => (MouseEventArgs)EventArgs;

        public bool IsLeftButtonPress => MouseEventArgs.LeftButton == MouseButtonState.Pressed;

        /// <summary>
        /// The wheel button is the middle mouse button.
        /// </summary>
        public bool IsWheelButtonPress => MouseEventArgs.MiddleButton == MouseButtonState.Pressed;

        public bool IsRightButtonPress => MouseEventArgs.RightButton == MouseButtonState.Pressed;
    }

    /// <summary>
    /// MouseButtonEventArgs 필터
    /// </summary>
    public class FilterMouseButtonEventArgs : FilterMouseEventArgs, IFilterMouseButtonEventArgs
    {
        public FilterMouseButtonEventArgs(MouseButtonEventArgs eventArgs) : base(eventArgs)
        {
        }

        /// <summary>
        /// Counts consecutive clicks, e.g. 2 for a double-click.
        /// </summary>
        public int ClickCount => ((MouseButtonEventArgs)EventArgs).ClickCount;
    }

    /// <summary>
    /// KeyEventArgs 필터 (WPF Key 를 가상 키 코드로 ConsoleKey 에 옮긴다)
    /// </summary>
    public class FilterKeyEventArgs : FilterRoutedEventArgs, IFilterKeyEventArgs
    {
        public FilterKeyEventArgs(KeyEventArgs eventArgs) : base(eventArgs)
        {
        }

        private KeyEventArgs KeyEventArgs => (KeyEventArgs)EventArgs;

        /// <summary>
        /// Requires an exact modifier match: holding Ctrl and Shift makes this false, and
        /// IsPressCtrlShift covers that case.
        /// </summary>
        public bool IsPressCtrl => KeyEventArgs.KeyboardDevice.Modifiers == ModifierKeys.Control;

        public bool IsPressShift => KeyEventArgs.KeyboardDevice.Modifiers == ModifierKeys.Shift;

        public bool IsPressCtrlShift => KeyEventArgs.KeyboardDevice.Modifiers == (ModifierKeys.Control | ModifierKeys.Shift);

        /// <summary>
        /// When Alt is held, WPF reports Key.System and puts the real key in SystemKey, so
        /// SystemKey is used instead. The WPF key is then turned into its Win32 virtual-key code
        /// and cast to ConsoleKey by number, e.g. Key.A gives 65, which is ConsoleKey.A.
        /// </summary>
        public ConsoleKey Key => (ConsoleKey)KeyInterop.VirtualKeyFromKey(KeyEventArgs.Key == System.Windows.Input.Key.System ? KeyEventArgs.SystemKey : KeyEventArgs.Key);
    }

    /// <summary>
    /// SizeChangedEventArgs 필터
    /// </summary>
    public class FilterSizeChangedEventArgs : FilterRoutedEventArgs, IFilterSizeChangedEventArgs
    {
        public FilterSizeChangedEventArgs(SizeChangedEventArgs eventArgs) : base(eventArgs)
        {
        }

        public double NewWidth => ((SizeChangedEventArgs)EventArgs).NewSize.Width;

        public double NewHeight => ((SizeChangedEventArgs)EventArgs).NewSize.Height;
    }

    /// <summary>
    /// DragEventArgs 필터 (위치는 드롭 대상 기준)
    /// </summary>
    public class FilterDragEventArgs : FilterRoutedEventArgs, IFilterDragEventArgs
    {
        /// <summary>
        /// Read from the registered image helper on every access, including once per file inside
        /// GetImageFilePaths.
        /// </summary>
        private static string[] ImageExtensions => Cyrerio.Common.IoC.IoCProvider.GetSingleton<Cyrerio.Define.Helper.IImageHelper>().DefaultExtensions;
        /// <summary>
        /// Element whose coordinate space GetPositionX and GetPositionY report in.
        /// </summary>
        private readonly IInputElement _relativeTo;

        public FilterDragEventArgs(DragEventArgs eventArgs, IInputElement relativeTo) : base(eventArgs)
        {
            _relativeTo = relativeTo;
        }

        private DragEventArgs DragEventArgs => (DragEventArgs)EventArgs;

        /// <summary>
        /// True when the drag source permits a copy effect.
        /// </summary>
        public bool IsCopy => DragEventArgs.AllowedEffects.HasFlag(DragDropEffects.Copy);

        public bool IsApplyEffects
        {
            // Setter only: true shows the copy effect, and false refuses the drop.
            set => DragEventArgs.Effects = value ? DragDropEffects.Copy : DragDropEffects.None;
        }

        public bool IsImageFileDrop => GetImageFilePaths().Any();

        public string[] GetImageFilePaths()
        {
            // A drag that carries no file list yields an empty array instead of null.
            var files = DragEventArgs.Data.GetData(DataFormats.FileDrop) as string[] ?? new string[0];
            // The extension is lower-cased before lookup, e.g. "photo.PNG" gives ".png", so it
            // matches only if DefaultExtensions contains ".png".
            return files.Where(file => ImageExtensions.Contains(Path.GetExtension(file).ToLower())).ToArray();
        }

        /// <summary>
        /// Each call asks WPF for the current position relative to the drop target.
        /// </summary>
        public double GetPositionX() => DragEventArgs.GetPosition(_relativeTo).X;

        public double GetPositionY() => DragEventArgs.GetPosition(_relativeTo).Y;

        public object GetData(string format) => DragEventArgs.Data.GetData(format);

        public object GetData(Type format) => DragEventArgs.Data.GetData(format);

        /// <summary>
        /// Unboxing cast: the stored object must already be a T, or the cast throws.
        /// </summary>
        public T GetData<T>(string format) => (T)GetData(format);

        public T GetData<T>(Type format) => (T)GetData(format);

        public bool GetDataPresent(string format) => DragEventArgs.Data.GetDataPresent(format);

        public bool GetDataPresent(Type format) => DragEventArgs.Data.GetDataPresent(format);
    }

    /// <summary>
    /// CancelEventArgs 필터 (창 닫기)
    /// </summary>
    public class FilterCancelEventArgs : IFilterCancelEventArgs
    {
        /// <summary>
        /// Not a routed event, so there is no Handled flag; only Cancel is exposed.
        /// </summary>
        private readonly CancelEventArgs _eventArgs;

        public FilterCancelEventArgs(CancelEventArgs eventArgs)
        {
            _eventArgs = eventArgs;
        }

        /// <summary>
        /// For a window-closing event, setting this to true keeps the window open.
        /// </summary>
        public bool Cancel
        {
            get => _eventArgs.Cancel;
            set => _eventArgs.Cancel = value;
        }

        /// <summary>
        /// Nothing to release; the method exists to satisfy IDisposable.
        /// </summary>
        public void Dispose()
        {
        }
    }

    /// <summary>
    /// WPF 이벤트 인자를 필터로 감싼다 (이미 필터이면 그대로)
    /// </summary>
    public static class FilterEventArgsFactory
    {
        /// <summary>
        /// Order matters. DragEventArgs, MouseEventArgs, KeyEventArgs and SizeChangedEventArgs
        /// derive from RoutedEventArgs, and MouseButtonEventArgs derives from MouseEventArgs, so
        /// each must be tested before its base. relativeTo is used only for drag events. Null
        /// matches no case and comes back as null.
        /// </summary>
        public static object Create(object eventArgs, IInputElement relativeTo)
        {
            switch (eventArgs)
            {
                case DragEventArgs e: return new FilterDragEventArgs(e, relativeTo);
                case MouseButtonEventArgs e: return new FilterMouseButtonEventArgs(e);
                case MouseEventArgs e: return new FilterMouseEventArgs(e);
                case KeyEventArgs e: return new FilterKeyEventArgs(e);
                case SizeChangedEventArgs e: return new FilterSizeChangedEventArgs(e);
                case RoutedEventArgs e: return new FilterRoutedEventArgs(e);
                // CancelEventArgs is not a RoutedEventArgs, so placing it after the routed case
                // does not hide it.
                case CancelEventArgs e: return new FilterCancelEventArgs(e);
                default: return eventArgs;
            }
        }
    }
}
