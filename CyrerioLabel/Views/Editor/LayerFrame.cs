/*
 * Frame around one layer view model. A left click, seen even when already handled, focuses the
 * frame, deselects the other layers of the surrounding ItemsControl and runs SelectCommand. A
 * thumb drag passes from DragStarted through DragDelta to DragCompleted through the _handle,
 * _start and _x to _angle fields. While dragging, only the frame's transforms and size change, and
 * TransformCommand receives the final geometry.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Cyrerio.Model;
using Cyrerio.UiModule.EventArgsFilter;
using Cyrerio.UiModule.Helper;
using Cyrerio.ViewModel;

namespace Cyrerio.Label.Views
{
    /// <summary>
    /// 레이어 틀: 클릭하면 선택, 핸들(MoveThumb, ResizeThumb, RotateThumb)을 끌어 놓으면 OnTransformChangedCommand.
    /// 모양은 EditorTemplates.xaml 의 스타일. 화면 밖(썸네일, 출력)에서는 Loaded 가 오지 않아 핸들이 숨는다.
    /// </summary>
    public class LayerFrame : ContentControl
    {
        public static readonly DependencyProperty IsEditableProperty = DependencyProperty.Register(nameof(IsEditable), typeof(bool), typeof(LayerFrame), new PropertyMetadata(false));

        public static readonly DependencyProperty SelectCommandProperty = DependencyProperty.Register(nameof(SelectCommand), typeof(ICommand), typeof(LayerFrame), new PropertyMetadata(null));

        public static readonly DependencyProperty TransformCommandProperty = DependencyProperty.Register(nameof(TransformCommand), typeof(ICommand), typeof(LayerFrame), new PropertyMetadata(null));

        private readonly RotateTransform _previewRotate = new RotateTransform();
        private readonly TranslateTransform _previewMove = new TranslateTransform();
        private Canvas _canvas;
        /// <summary>
        /// Name of the thumb being dragged. It is null when no drag is active or the drag was
        /// refused, and then DragDelta and DragCompleted return early.
        /// </summary>
        private string _handle;
        private Point _start;
        /// <summary>
        /// Proposed geometry: seeded from the model at drag start and sent on completion.
        /// </summary>
        private double _x, _y, _width, _height, _angle;

        public LayerFrame()
        {
            Focusable = true;
            RenderTransformOrigin = new Point(0.5, 0.5);
            RenderTransform = new TransformGroup { Children = { _previewRotate, _previewMove } };
            Loaded += (sender, e) => IsEditable = true;
            RequestBringIntoView += (sender, e) => e.Handled = true; // 포커스를 받아도 캔버스가 스크롤되지 않게
            AddHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler(OnMouseDown), true);
            AddHandler(Thumb.DragStartedEvent, new DragStartedEventHandler(OnDragStarted));
            AddHandler(Thumb.DragDeltaEvent, new DragDeltaEventHandler(OnDragDelta));
            AddHandler(Thumb.DragCompletedEvent, new DragCompletedEventHandler(OnDragCompleted));
        }

        public bool IsEditable
        {
            get => (bool)GetValue(IsEditableProperty);
            set => SetValue(IsEditableProperty, value);
        }

        public ICommand SelectCommand
        {
            get => (ICommand)GetValue(SelectCommandProperty);
            set => SetValue(SelectCommandProperty, value);
        }

        public ICommand TransformCommand
        {
            get => (ICommand)GetValue(TransformCommandProperty);
            set => SetValue(TransformCommandProperty, value);
        }

        private ILayerViewModel<BaseLayerModel> Layer => DataContext as ILayerViewModel<BaseLayerModel>;

        /// <summary>
        /// 선택: 같은 캔버스의 다른 레이어는 선택 해제 (캔버스 빈 곳 클릭으로 가지 않게 Handled)
        /// </summary>
        private void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            var layer = Layer;

            if (!IsEditable || layer?.LayerModel == null)
            {
                return;
            }

            // 포커스 먼저: 이름 상자 등의 LostKeyboardFocus 가 이전 선택 레이어에 적용되게
            if (!IsKeyboardFocusWithin)
            {
                Focus();
            }

            if (!layer.IsSelected)
            {
                var itemsControl = UIElementHelper.FindAncestor<ItemsControl>(VisualTreeHelper.GetParent(this));

                // With no ItemsControl ancestor nothing is deselected, but SelectCommand still
                // runs.
                foreach (var other in itemsControl?.Items.OfType<ILayerViewModel<BaseLayerModel>>().Where(item => item != layer) ?? Enumerable.Empty<ILayerViewModel<BaseLayerModel>>())
                {
                    other.IsSelected = false;
                }

                SelectCommand?.Execute(true);
            }

            e.Handled = true;
        }

        private void OnDragStarted(object sender, DragStartedEventArgs e)
        {
            var model = Layer?.LayerModel;
            _handle = (e.OriginalSource as Thumb)?.Name;
            _canvas = UIElementHelper.FindAncestor<Canvas>(VisualTreeHelper.GetParent(this));

            // A locked layer, a missing canvas or any other thumb name refuses the drag by
            // clearing _handle.
            if (model == null || _canvas == null || model.IsLocked || !new[] { "MoveThumb", "ResizeThumb", "RotateThumb" }.Contains(_handle))
            {
                _handle = null;
                return;
            }

            // The start point is taken in canvas coordinates, the same space in which the rotate
            // case compares the mouse with the model's X and Y.
            _start = Mouse.GetPosition(_canvas);
            _x = model.X;
            _y = model.Y;
            _width = model.Width;
            _height = model.Height;
            _angle = model.Angle;
        }

        /// <summary>
        /// 끄는 동안은 미리보기만 (모델은 끌어 놓을 때 커맨드로)
        /// </summary>
        private void OnDragDelta(object sender, DragDeltaEventArgs e)
        {
            var model = Layer?.LayerModel;

            if (_handle == null || model == null)
            {
                return;
            }

            var position = Mouse.GetPosition(_canvas);
            var delta = position - _start;
            var radian = model.Angle * Math.PI / 180;

            switch (_handle)
            {
                case "MoveThumb":
                    // Each delta is measured from the drag start and added to the model's original
                    // values, so nothing accumulates. For example, start (100, 50), mouse (130,
                    // 40) and model X 20, Y 10 give _x 50 and _y 0.
                    _x = model.X + delta.X;
                    _y = model.Y + delta.Y;
                    break;

                case "ResizeThumb":
                    // The mouse movement is projected onto the layer's rotated axes, and 10 is the
                    // smallest size. At angle 90 with width 100 and height 40, a move of (5, 20)
                    // gives width 120 and height 35.
                    _width = Math.Max(10, model.Width + delta.X * Math.Cos(radian) + delta.Y * Math.Sin(radian));
                    _height = Math.Max(10, model.Height - delta.X * Math.Sin(radian) + delta.Y * Math.Cos(radian));
                    break;

                case "RotateThumb":
                    // Angle from the frame's center to the mouse, shifted by 90 so that a mouse
                    // straight above the center gives 0 and one straight to the right gives 90.
                    // The result is rounded to whole degrees and lies between -90 and 270.
                    _angle = Math.Round(Math.Atan2(position.Y - (model.Y + model.Height / 2), position.X - (model.X + model.Width / 2)) * 180 / Math.PI + 90);
                    break;
            }

            // The transforms hold only the offset and turn relative to the model; the size is set
            // directly as a local value.
            _previewMove.X = _x - model.X;
            _previewMove.Y = _y - model.Y;
            _previewRotate.Angle = _angle - model.Angle;
            Width = _width;
            Height = _height;
        }

        private void OnDragCompleted(object sender, DragCompletedEventArgs e)
        {
            var model = Layer?.LayerModel;

            if (_handle == null || model == null)
            {
                return;
            }

            _handle = null;
            // The preview is undone before the command, whether or not one follows. Clearing the
            // local Width and Height returns them to their bound or styled values.
            _previewMove.X = _previewMove.Y = _previewRotate.Angle = 0;
            ClearValue(WidthProperty);
            ClearValue(HeightProperty);

            // A thumb clicked without moving leaves every value equal to the model, so no command
            // is sent.
            if (_x != model.X || _y != model.Y || _width != model.Width || _height != model.Height || _angle != model.Angle)
            {
                TransformCommand?.Execute(new FilterTransformChangedEventArgs(_x, _y, _width, _height, _angle));
            }
        }
    }
}
