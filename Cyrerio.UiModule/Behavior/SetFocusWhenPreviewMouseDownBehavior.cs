/*
 * Moves keyboard focus to the element it is attached to when a chosen mouse button is pressed on
 * it. Each of the three flags enables one button, and all of them are off by default. Focusing is
 * queued on the dispatcher instead of happening inside the event handler. The event is left
 * unhandled so it keeps routing to ancestors.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace Cyrerio.UiModule.Behavior
{
    public class SetFocusWhenPreviewMouseDownBehavior : Behavior<FrameworkElement>
    {
        public static readonly DependencyProperty IsLeftButtonDownProperty = DependencyProperty.Register(nameof(IsLeftButtonDown), typeof(bool), typeof(SetFocusWhenPreviewMouseDownBehavior), new PropertyMetadata(false));

        public static readonly DependencyProperty IsMiddleButtonDownProperty = DependencyProperty.Register(nameof(IsMiddleButtonDown), typeof(bool), typeof(SetFocusWhenPreviewMouseDownBehavior), new PropertyMetadata(false));

        public static readonly DependencyProperty IsRightButtonDownProperty = DependencyProperty.Register(nameof(IsRightButtonDown), typeof(bool), typeof(SetFocusWhenPreviewMouseDownBehavior), new PropertyMetadata(false));

        public bool IsLeftButtonDown
        {
            get => Convert.ToBoolean(GetValue(IsLeftButtonDownProperty));
            // SetCurrentValue changes the value without replacing a binding or a style setter on
            // the property. A one-way source therefore still updates it later.
            set => SetCurrentValue(IsLeftButtonDownProperty, value);
        }

        public bool IsMiddleButtonDown
        {
            get => Convert.ToBoolean(GetValue(IsMiddleButtonDownProperty));
            set => SetCurrentValue(IsMiddleButtonDownProperty, value);
        }

        public bool IsRightButtonDown
        {
            get => Convert.ToBoolean(GetValue(IsRightButtonDownProperty));
            set => SetCurrentValue(IsRightButtonDownProperty, value);
        }

        protected override void OnAttached()
        {
            base.OnAttached();

            // The handler is attached to the bubbling MouseDown event, so it runs only when the
            // press on the element or its children was not already marked handled.
            AssociatedObject.MouseDown += OnMouseDown;
        }

        private void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Several flags may be on at once, and any single enabled button that is pressed is
            // enough. With only IsRightButtonDown set, a left click does nothing.
            if ((IsLeftButtonDown && e.LeftButton == MouseButtonState.Pressed) ||
                (IsMiddleButtonDown && e.MiddleButton == MouseButtonState.Pressed) ||
                (IsRightButtonDown && e.RightButton == MouseButtonState.Pressed))
            {
                // Focus is queued to run after the current mouse-down processing finishes, not
                // during it.
                AssociatedObject.Dispatcher.BeginInvoke(new Action(() =>
                {
                    Keyboard.Focus(AssociatedObject);
                }));
            }

            e.Handled = false;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.MouseDown -= OnMouseDown;

            base.OnDetaching();
        }
    }
}
