using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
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
            canvas?.GetBindingExpression(WidthProperty)?.UpdateTarget();
            canvas?.GetBindingExpression(HeightProperty)?.UpdateTarget();
        }
    }
}
