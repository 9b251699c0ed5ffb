/*
 * Validates the print range text on every change and sends the error flag through
 * OnPrintRangeHasErrorChangedCommand; without an imported Excel sheet the flag is always false.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using Cyrerio.ViewModel;

namespace Cyrerio.Label.Views
{
    /// <summary>
    /// 인쇄 메뉴. 범위 글("1-5, 8")이 형식에 맞고 MinRange~MaxRange 안인지 OnPrintRangeHasErrorChangedCommand 로 알린다.
    /// </summary>
    public partial class PrintMenuView : UserControl
    {
        private const string RangePattern = @"^\s*\d{1,4}\s*(-\s*\d{1,4}\s*)?(,\s*\d{1,4}\s*(-\s*\d{1,4}\s*)?)*$";

        public PrintMenuView()
        {
            InitializeComponent();
        }

        private void OnPrintRangeChanged(object sender, TextChangedEventArgs e)
        {
            if (DataContext is PrintMenuViewModel printMenu)
            {
                var text = PrintRangeBox.Text;
                // An error is any of three cases: text not matching RangePattern (empty text
                // included), a number outside MinRange to MaxRange, or a range whose start exceeds
                // its end. For example, with 1 to 20, "1-5, 8" passes while "5-3" and "1-25" fail.
                var hasError = printMenu.IsImportedExcel && (!Regex.IsMatch(text, RangePattern)
                    || Regex.Matches(text, @"\d+").Cast<Match>().Select(match => int.Parse(match.Value)).Any(row => row < printMenu.MinRange || row > printMenu.MaxRange)
                    || Regex.Matches(text, @"(\d+)\s*-\s*(\d+)").Cast<Match>().Any(range => int.Parse(range.Groups[1].Value) > int.Parse(range.Groups[2].Value)));

                printMenu.OnPrintRangeHasErrorChangedCommand.Execute(hasError);
            }
        }
    }
}
