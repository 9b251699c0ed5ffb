/*
 * Rechecks the start and end range boxes on every text change and sends each box's error flag to
 * ExcelDataProcessorViewModel through its two commands. For example, with MinRange 1 and MaxRange
 * 10, start 3 and end 2 flag both boxes. A non-number start flags only the start box, and the end
 * is then checked against MaxRange alone.
 */
using System.Windows.Controls;
using Cyrerio.ViewModel;

namespace Cyrerio.Label.Views
{
    /// <summary>
    /// 데이터 가져오기 3단계. 범위 글이 MinRange~MaxRange 안이고 시작 &lt;= 끝인지 알린다.
    /// </summary>
    public partial class ExcelDataProcessorView : UserControl
    {
        public ExcelDataProcessorView()
        {
            InitializeComponent();
        }

        private void OnRangeChanged(object sender, TextChangedEventArgs e)
        {
            if (DataContext is ExcelDataProcessorViewModel processor && StartBox != null && EndBox != null)
            {
                var isStartValid = int.TryParse(StartBox.Text, out var start);
                var isEndValid = int.TryParse(EndBox.Text, out var end);

                processor.OnStartRangeHasErrorChangedCommand.Execute(!isStartValid || start < processor.MinRange || (isEndValid && start > end));
                processor.OnEndRangeHasErrorChangedCommand.Execute(!isEndValid || end > processor.MaxRange || (isStartValid && end < start));
            }
        }
    }
}
