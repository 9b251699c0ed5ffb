/*
 * Adds input rules to a TextBox. It can focus the box and select all of its text once loaded. It
 * filters typed text, allowing digits only, digits plus a set of extra characters, or a regular
 * expression. It can block the Copy, Cut and Paste commands. Each rule reads its dependency
 * property at the moment the event fires, so changing a property takes effect on the next
 * keystroke or command.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Threading;

namespace Cyrerio.UiModule.Behavior
{
    /// <summary>
    /// 文字方塊行為。
    /// </summary>
    public class TextBoxBehavior : Behavior<TextBox>
    {
        /// <summary>
        /// Defaults to true, so clipboard commands work unless this is turned off.
        /// </summary>
        public static readonly DependencyProperty IsCommandEnabledProperty = DependencyProperty.Register(nameof(IsCommandEnabled), typeof(bool), typeof(TextBoxBehavior), new PropertyMetadata(true));

        public static readonly DependencyProperty IsSetFocusInLoadedProperty = DependencyProperty.Register(nameof(IsSetFocusInLoaded), typeof(bool), typeof(TextBoxBehavior), new PropertyMetadata(false));

        public static readonly DependencyProperty IsNumericOnlyProperty = DependencyProperty.Register(nameof(IsNumericOnly), typeof(bool), typeof(TextBoxBehavior), new PropertyMetadata(false));

        /// <summary>
        /// Used only together with IsNumericOnly, as extra characters accepted besides numbers, for
        /// example '.' and '-'.
        /// </summary>
        public static readonly DependencyProperty AllowableCharactersProperty = DependencyProperty.Register(nameof(AllowableCharacters), typeof(char[]), typeof(TextBoxBehavior), new PropertyMetadata(null));

        /// <summary>
        /// Consulted only when IsNumericOnly is false. Setting both properties makes the regex have
        /// no effect.
        /// </summary>
        public static readonly DependencyProperty RegexCharactersProperty = DependencyProperty.Register(nameof(RegexCharacters), typeof(string), typeof(TextBoxBehavior), new PropertyMetadata(null));

        public bool IsCommandEnabled
        {
            get => Convert.ToBoolean(GetValue(IsCommandEnabledProperty));
            set => SetValue(IsCommandEnabledProperty, value);
        }

        public bool IsSetFocusInLoaded
        {
            get => Convert.ToBoolean(GetValue(IsSetFocusInLoadedProperty));
            set => SetValue(IsSetFocusInLoadedProperty, value);
        }

        public bool IsNumericOnly
        {
            get => Convert.ToBoolean(GetValue(IsNumericOnlyProperty));
            set => SetValue(IsNumericOnlyProperty, value);
        }

        public char[] AllowableCharacters
        {
            get => GetValue(AllowableCharactersProperty) as char[];
            set => SetValue(AllowableCharactersProperty, value);
        }

        public string RegexCharacters
        {
            get => Convert.ToString(GetValue(RegexCharactersProperty));
            set => SetValue(RegexCharactersProperty, value);
        }

        protected override void OnAttached()
        {
            base.OnAttached();

            AssociatedObject.Loaded += OnLoaded;
            AssociatedObject.PreviewTextInput += OnPreviewTextInput;
            // A preview-executed handler sees routed commands, including keyboard shortcuts such
            // as Ctrl+V and context-menu items, before the TextBox executes them.
            CommandManager.AddPreviewExecutedHandler(AssociatedObject, OnPreviewExecuted);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (IsSetFocusInLoaded)
            {
                // Invoke in Dispatcher to avoid the System.InvalidOperationException.
                AssociatedObject.Dispatcher.BeginInvoke(new Action(() =>
                {
                    Keyboard.Focus(AssociatedObject);
                    // The focus call comes before SelectAll, so the whole text is highlighted in a
                    // box that already holds keyboard focus.
                    AssociatedObject.SelectAll();
                }), DispatcherPriority.Input);
            }
        }

        private void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (IsNumericOnly && AllowableCharacters is null)
            {
                // char.IsNumber also accepts non-ASCII numerals. Text such as "12a" is rejected as
                // a whole, because marking the event handled drops it.
                e.Handled = !e.Text.All(character => char.IsNumber(character));
                return;
            }

            if (IsNumericOnly && AllowableCharacters != null)
            {
                // For example, with AllowableCharacters {'.'}, the text "3." passes and "3," is
                // rejected.
                e.Handled = !e.Text.All(character => char.IsNumber(character) || AllowableCharacters.Contains(character));
                return;
            }

            if (!string.IsNullOrEmpty(RegexCharacters))
            {
                // IsMatch looks for a match anywhere in the text unless the pattern is anchored.
                // The pattern "[0-9]" would accept "a1".
                e.Handled = !Regex.IsMatch(e.Text, RegexCharacters);
            }
        }

        private void OnPreviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Pasted text arrives through the Paste command, not PreviewTextInput, so the text
            // filters above do not see it. Only this check governs paste.
            if (e.Command == ApplicationCommands.Copy || e.Command == ApplicationCommands.Cut || e.Command == ApplicationCommands.Paste)
            {
                // Marking the command handled stops the TextBox from executing it. All other
                // commands pass through untouched.
                e.Handled = !IsCommandEnabled;
            }
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            AssociatedObject.Loaded -= OnLoaded;
            AssociatedObject.PreviewTextInput -= OnPreviewTextInput;
            CommandManager.RemovePreviewExecutedHandler(AssociatedObject, OnPreviewExecuted);
        }
    }
}
