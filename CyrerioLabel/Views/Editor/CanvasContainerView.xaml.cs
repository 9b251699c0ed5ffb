/*
 * Places the bound CanvasContainerViewModel's CanvasView into CanvasHost whenever the DataContext
 * changes or the view model raises PropertyChanged for MemoSizeInfo. It then makes the first
 * ItemsControl found under CanvasHost reread its Width and Height bindings. It also takes keyboard
 * focus each time it becomes visible.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cyrerio.UiModule.Helper;
using Cyrerio.ViewModel;

namespace Cyrerio.Label.Views
{
    /// <summary>
    /// 캔버스 영역. CanvasView 와 용지 크기는 알림이 없어, 메모가 열릴 때(MemoSizeInfo 알림) 다시 읽는다.
    /// </summary>
    public partial class CanvasContainerView : UserControl
    {
        public CanvasContainerView()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
            IsVisibleChanged += OnIsVisibleChanged;
        }

        // 에디터가 보이면 포커스를 받아 단축키(Ctrl+S, Ctrl+Z, Ctrl+Y)가 바로 에디터로 간다 (포커스를 가졌던 홈 요소는 숨겨진다)
        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (IsVisible)
            {
                // Focus is queued instead of set at once, since the control may not yet take focus
                // while its visibility change is being processed.
                Dispatcher.BeginInvoke(new Action(() => Keyboard.Focus(this)));
            }
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue is INotifyPropertyChanged oldContainer)
            {
                oldContainer.PropertyChanged -= OnContainerPropertyChanged;
            }

            if (e.NewValue is INotifyPropertyChanged newContainer)
            {
                newContainer.PropertyChanged += OnContainerPropertyChanged;
            }

            // Also runs for a null or other DataContext, which leaves CanvasHost empty.
            ShowCanvas();
        }

        private void OnContainerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(CanvasContainerViewModel.MemoSizeInfo))
            {
                ShowCanvas();
            }
        }

        private void ShowCanvas()
        {
            CanvasHost.Content = (DataContext as CanvasContainerViewModel)?.CanvasView;

            var canvas = UIElementHelper.FindVisualChild<ItemsControl>(CanvasHost);
            // The null checks skip the refresh when no ItemsControl is found or a size is not
            // bound.
            canvas?.GetBindingExpression(WidthProperty)?.UpdateTarget();
            canvas?.GetBindingExpression(HeightProperty)?.UpdateTarget();
        }
    }
}
