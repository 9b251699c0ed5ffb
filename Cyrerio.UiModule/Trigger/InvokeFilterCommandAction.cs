/*
 * Interactivity trigger action that runs a bound command when its trigger fires. Unless
 * CommandParameter has a local value, the raw event argument is wrapped by FilterEventArgsFactory,
 * with the attached element as the reference for drag positions. View models therefore receive
 * filter interfaces instead of WPF event types.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using Cyrerio.UiModule.EventArgsFilter;

namespace Cyrerio.UiModule.Trigger
{
    /// <summary>
    /// 이벤트 인자를 IFilter* 로 감싸 커맨드를 실행한다 (CommandParameter 가 있으면 그 값을 넘긴다)
    /// </summary>
    public class InvokeFilterCommandAction : System.Windows.Interactivity.TriggerAction
    {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
            nameof(Command), typeof(ICommand), typeof(InvokeFilterCommandAction), new PropertyMetadata(null));

        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register(
            nameof(CommandParameter), typeof(object), typeof(InvokeFilterCommandAction), new PropertyMetadata(null));

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        /// <summary>
        /// Freezable requires this factory so that WPF can create copies of the action.
        /// </summary>
        protected override Freezable CreateInstanceCore() => new InvokeFilterCommandAction();

        protected override void Invoke(object parameter)
        {
            // ReadLocalValue distinguishes an unset parameter from one that was set explicitly, so
            // a parameter set or bound to null is still passed on as given. If the attached object
            // is not an IInputElement, drag positions get a null reference element.
            var argument = ReadLocalValue(CommandParameterProperty) == DependencyProperty.UnsetValue
                ? FilterEventArgsFactory.Create(parameter, AssociatedObject as IInputElement)
                : CommandParameter;

            // Nothing happens when no command is bound or when CanExecute rejects the argument.
            if (Command != null && Command.CanExecute(argument))
            {
                Command.Execute(argument);
            }
        }
    }
}
