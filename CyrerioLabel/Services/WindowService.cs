/*
 * Shows one window per view model. The view type is found by reflection from the view model's
 * class name, created on first use and dropped on Closed, so a later Show builds a new one. The
 * window's Loaded, Closing and Closed events go to optional ICommand properties looked up by name
 * on the view model, and state changes are raised again as WindowStateChanged.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Cyrerio.Define;
using Cyrerio.UiModule.EventArgsFilter;

namespace Cyrerio.Label.Services
{
    /// <summary>
    /// 뷰모델(XxxViewModel)에 해당하는 창(Cyrerio.Label.Views.Xxx)을 띄운다
    /// </summary>
    public class WindowService : IWindowService
    {
        private readonly object _viewModel;
        private Window _window;

        public WindowService(object viewModel)
        {
            _viewModel = viewModel;
        }

        public event EventHandler<IWindowStateChangedEventArgs> WindowStateChanged;

        /// <summary>
        /// Stays true after Hide; only the Closed event clears the window.
        /// </summary>
        public bool IsOpened => _window != null;

        public void DragMove()
        {
            // Window.DragMove throws unless the left button is down, which is why the button is
            // checked.
            if (_window != null && Mouse.LeftButton == MouseButtonState.Pressed)
            {
                _window.DragMove();
            }
        }

        public void SetNormal() => SetWindowState(WindowState.Normal);

        public void SetMinimize() => SetWindowState(WindowState.Minimized);

        public void SetMaximize() => SetWindowState(WindowState.Maximized);

        public void Show() => GetWindow().Show();

        public void ShowDialog()
        {
            Window window = GetWindow();
            Window owner = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive && w != window)
                ?? Application.Current.MainWindow;

            // A window cannot own itself. The first window created becomes MainWindow, so if the
            // first call is ShowDialog, it falls back to this same window and gets no owner.
            if (owner != null && owner != window && owner.IsVisible)
            {
                window.Owner = owner;
            }

            window.ShowDialog();
        }

        public void Hide() => _window?.Hide();

        public void Close() => _window?.Close();

        private void SetWindowState(WindowState state)
        {
            if (_window != null)
            {
                _window.WindowState = state;
            }
        }

        /// <summary>
        /// 창을 처음 띄울 때 만들고 뷰모델의 Loaded/Closing/Closed 명령을 연결한다
        /// </summary>
        private Window GetWindow()
        {
            if (_window == null)
            {
                string name = _viewModel.GetType().Name;
                // For example, HyperlinkMessageWindowViewModel maps to
                // Cyrerio.Label.Views.HyperlinkMessageWindow; a class name without the suffix is
                // used unchanged.
                if (name.EndsWith("ViewModel"))
                {
                    name = name.Substring(0, name.Length - "ViewModel".Length);
                }

                // Throws when the assembly has no such type. The type needs a public parameterless
                // constructor and must derive from Window.
                Window window = (Window)Activator.CreateInstance(typeof(WindowService).Assembly.GetType("Cyrerio.Label.Views." + name, true));
                window.DataContext = _viewModel;
                window.Loaded += (sender, e) => Execute("OnLoadedCommand", null);
                window.Closing += (sender, e) => Execute("OnClosingCommand", new FilterCancelEventArgs(e));
                window.Closed += (sender, e) =>
                {
                    // Cleared before OnClosedCommand runs, so a Show called from that command
                    // builds a fresh window instead of reusing the closed one.
                    _window = null;
                    Execute("OnClosedCommand", null);
                };
                window.StateChanged += (sender, e) => WindowStateChanged?.Invoke(this, new WindowStateChangedEventArgs(
                    window.WindowState == WindowState.Normal, window.WindowState == WindowState.Minimized, window.WindowState == WindowState.Maximized));

                if (Application.Current.MainWindow == null)
                {
                    Application.Current.MainWindow = window;
                }

                _window = window;
            }

            return _window;
        }

        private void Execute(string commandName, object parameter)
        {
            // A missing property, a null or non-ICommand value, or CanExecute returning false all
            // make this a no-op.
            if (_viewModel.GetType().GetProperty(commandName)?.GetValue(_viewModel) is ICommand command && command.CanExecute(parameter))
            {
                command.Execute(parameter);
            }
        }
    }
}
