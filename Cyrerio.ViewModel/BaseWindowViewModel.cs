/*
 * Wraps an IWindowService resolved from the IoC provider, so a view model can show, hide, move,
 * resize and close its window without touching the view. Window-state changes from the service are
 * forwarded to the overridable OnWindowStateChanged. The closing command raises Closed only when
 * the close was not cancelled. Show and ShowDialog call OnShowing first, and Dispose detaches from
 * the service and the messenger once.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common.IoC;
using Cyrerio.Define;
using Cyrerio.Define.EventArgsFilter;
using System;

namespace Cyrerio.ViewModel
{
    public class BaseWindowViewModel : BaseViewModel, IWindowContext, IDisposable
    {
        private IWindowService _windowService;

        private bool disposedValue;
        public event EventHandler<EventArgs> Closed;
        public BaseWindowViewModel(IMessenger messenger) : base(messenger)
        {
            // The service is resolved with this view model as its context. The handler subscribed
            // here is removed only in Dispose(true).
            _windowService = IoCProvider.GetInstance<IWindowService>(this);
            _windowService.WindowStateChanged += OnWindowStateChanged;
        }
        public bool IsClosing { get; private set; }
        public virtual string Title { get; set; }
        public bool IsOpened
        {
            get => _windowService.IsOpened;
        }
        public void DragMove()
        {
            _windowService.DragMove();
        }
        public void SetNormal()
        {
            _windowService.SetNormal();
        }
        public void SetMinimize()
        {
            _windowService.SetMinimize();
        }
        public void SetMaximize()
        {
            _windowService.SetMaximize();
        }
        public void Show()
        {
            OnShowing();
            _windowService.Show();
        }
        public void ShowDialog()
        {
            OnShowing();
            _windowService.ShowDialog();
        }
        public void Hide()
        {
            _windowService.Hide();
        }
        public void Close()
        {
            // IsClosing reads true only while the service's Close call is running and is reset to
            // false right after that call returns.
            IsClosing = true;
            _windowService.Close();
            IsClosing = false;
        }


        public RelayCommand<IFilterMouseEventArgs> OnDragMoveCommand
        {
            get => new RelayCommand<IFilterMouseEventArgs>((e) =>
            {
                // The event args are disposed after use, whether or not the left button was
                // pressed.
                using (e)
                {
                    if (e.IsLeftButtonPress)
                    {
                        DragMove();
                    }
                }
            });
        }
        public RelayCommand OnCloseCommand
        {
            get => new RelayCommand(Close);
        }
        public RelayCommand<IFilterCancelEventArgs> OnClosingCommand
        {
            get => new RelayCommand<IFilterCancelEventArgs>(OnClosing);
        }
        public RelayCommand OnClosedCommand
        {
            get => new RelayCommand(OnClosed);
        }
        private void OnWindowStateChanged(object sender, IWindowStateChangedEventArgs e)
        {
            OnWindowStateChanged(e);
        }
        protected virtual void OnWindowStateChanged(IWindowStateChangedEventArgs e)
        {

        }
        /// <summary>
        /// Closed is raised only when no earlier handler has cancelled the close, so subscribers
        /// never hear of a close that did not go ahead.
        /// </summary>
        protected virtual void OnClosing(IFilterCancelEventArgs e)
        {
            if (!e.Cancel)
            {
                Closed?.Invoke(this, EventArgs.Empty);
            }
        }
        protected virtual void OnClosed()
        {
        }
        protected virtual void OnShowing()
        {
        }

        /// <summary>
        /// The disposedValue flag turns repeated calls into no-ops. Unregistering from the
        /// messenger and Cleanup run whether or not disposing is true. The service subscription and
        /// reference are released only when disposing is true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    _windowService.WindowStateChanged -= OnWindowStateChanged;
                    _windowService = null;
                }
                MessengerInstance.Unregister(this);
                Cleanup();
                disposedValue = true;
            }
        }
        public void Dispose()
        {
            Dispose(true);
        }
    }
}
