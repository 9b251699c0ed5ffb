/*
 * Lets a Button act as a drag source. The left-button press records where the press happened. A
 * later mouse move with the button still held starts a copy drag once the pointer has moved past
 * the system drag threshold. The payload is the Data object, registered under the Format type.
 * Dragging starts only when both Format and Data are set.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace Cyrerio.UiModule.Behavior
{
    /// <summary>
    /// 拖拉行為。
    /// </summary>
    public class DragAndDropBehavior : Behavior<Button>
    {
        /// <summary>
        /// Format and Data are registered as attached properties but are read and written through
        /// the behavior's own GetValue and SetValue, so they are set on the behavior instance.
        /// </summary>
        public static readonly DependencyProperty FormatProperty = DependencyProperty.RegisterAttached("Format", typeof(Type), typeof(DragAndDropBehavior), new PropertyMetadata(null));

        public static readonly DependencyProperty DataProperty = DependencyProperty.RegisterAttached("Data", typeof(object), typeof(DragAndDropBehavior), new PropertyMetadata(null));

        /// <summary>
        /// The press position, relative to the window root. It is written on each left-button press
        /// and compared against each later move.
        /// </summary>
        private Point _startPoint;

        public Type Format
        {
            get => GetValue(FormatProperty) as Type;
            set => SetValue(FormatProperty, value);
        }

        public object Data
        {
            get => GetValue(DataProperty);
            set => SetValue(DataProperty, value);
        }

        protected override void OnAttached()
        {
            base.OnAttached();

            AssociatedObject.PreviewMouseMove += OnPreviewMouseMove;
            AssociatedObject.PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;
        }

        private void OnPreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Moves whose OriginalSource is an inner element of the button's content, such as its
            // text, do not start a drag.
            if (Format != null && Data != null && e.OriginalSource == AssociatedObject && e.LeftButton == MouseButtonState.Pressed)
            {
                var currentPoint = e.GetPosition(null);

                OnDragDrop(e.OriginalSource as DependencyObject, currentPoint);
            }
        }

        private void OnDragDrop(DependencyObject dependencyObject, Point position)
        {
            // Either axis can pass its own threshold. For example, a press at (10,10) and a move
            // to (10,20) differ by 10 vertically. That exceeds the minimum vertical drag distance,
            // so the drag starts.
            if ((Math.Abs(position.X - _startPoint.X) > SystemParameters.MinimumHorizontalDragDistance) ||
                (Math.Abs(position.Y - _startPoint.Y) > SystemParameters.MinimumVerticalDragDistance))
            {
                // The DataObject constructor that takes a Type stores the data under that type's
                // full name as the format. A drop target must ask for the same type.
                var dataObject = new DataObject(Format, Data);

                DragDrop.DoDragDrop(dependencyObject, dataObject, DragDropEffects.Copy);
            }
        }

        private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _startPoint = e.GetPosition(null);
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            AssociatedObject.PreviewMouseMove -= OnPreviewMouseMove;
            AssociatedObject.PreviewMouseLeftButtonDown -= OnPreviewMouseLeftButtonDown;
        }
    }
}
