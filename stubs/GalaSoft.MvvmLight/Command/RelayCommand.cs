// Stand-in for MvvmLight (GalaSoft.MvvmLight, not served here): only the members this program calls.
using System;
using System.Globalization;
using System.Windows.Input;

namespace GalaSoft.MvvmLight.Command
{
    public class RelayCommand : ICommand
    {
        private readonly Action _execute;

        public RelayCommand(Action execute)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
        }

        // No caller passes a canExecute, so the command is always executable and this never fires.
        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => _execute();
    }

    public class RelayCommand<T> : ICommand
    {
        private readonly Action<T> _execute;

        public RelayCommand(Action<T> execute)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
        }

        // No caller passes a canExecute, so the command is always executable and this never fires.
        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => _execute(ConvertParameter(parameter));

        // XAML often hands over strings ("True", "12", "Center"); turn them into T when T is a value type.
        private static T ConvertParameter(object parameter)
        {
            if (parameter == null)
            {
                return default(T);
            }

            if (parameter is T value)
            {
                return value;
            }

            var target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (target.IsEnum)
            {
                return (T)(parameter is string name ? Enum.Parse(target, name, true) : Enum.ToObject(target, parameter));
            }

            if (target.IsValueType && parameter is IConvertible)
            {
                return (T)Convert.ChangeType(parameter, target, CultureInfo.InvariantCulture);
            }

            return (T)parameter;
        }
    }
}
