using System;
using System.Globalization;
using System.Windows.Data;

namespace Cyrerio.Label.Views
{
    /// <summary>
    /// 값의 이름이 ConverterParameter 와 같으면 true (라디오 버튼의 IsChecked 표시용, 한 방향)
    /// </summary>
    public class EqualsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => Equals(value?.ToString(), parameter?.ToString());

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;
    }
}
