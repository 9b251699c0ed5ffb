/*
 * Handles the import sheet grid. It labels the row headers and passes a clicked row to the view
 * model while the step is at most ChooseRow. During ChooseTheFields it turns a column-header click
 * into a toggle of that column, both in the grid's SelectedColumnsIndex list and in row 0 of
 * DataView.
 */
using System.Windows.Controls;
using Cyrerio.Model;
using Cyrerio.ViewModel;
using SheetProperty = Cyrerio.UiModule.AttachedProperty.DataGrid;

namespace Cyrerio.Label.Views
{
    /// <summary>
    /// 엑셀 표: 1단계에서 기준 행(OnRadioButtonCheckedCommand), 2단계에서 가져올 열(SelectedColumnsIndex)을 고른다
    /// </summary>
    public partial class ExcelView : UserControl
    {
        public ExcelView()
        {
            InitializeComponent();
        }

        private ExcelViewModel Excel => DataContext as ExcelViewModel;

        private void OnLoadingRow(object sender, DataGridRowEventArgs e)
        {
            var index = e.Row.GetIndex();
            e.Row.Header = index == 0 ? "열 선택" : index.ToString();
        }

        private void OnRowSelected(object sender, SelectionChangedEventArgs e)
        {
            // Row 0 is ignored, and so is the row that is already the standard row.
            if (Excel != null && Excel.Step <= ImportDataStep.ChooseRow && Sheet.SelectedIndex >= 1 && Sheet.SelectedIndex != SheetProperty.GetStandardRowIndex(Sheet))
            {
                Excel.OnRadioButtonCheckedCommand.Execute(Sheet.SelectedIndex);
            }
        }

        private void OnColumnClicked(object sender, DataGridSortingEventArgs e)
        {
            // Marking the sort as handled stops the grid from ever sorting; the header click only
            // toggles the column.
            e.Handled = true;
            var selectedColumns = SheetProperty.GetSelectedColumnsIndex(Sheet);

            if (Excel?.DataView == null || Excel.Step != ImportDataStep.ChooseTheFields || selectedColumns == null)
            {
                return;
            }

            var index = Sheet.Columns.IndexOf(e.Column);
            // For example, with columns 1 and 3 selected, clicking column 3 removes it and writes
            // false into row 0, column 3.
            var isSelected = !selectedColumns.Contains(index);

            if (isSelected)
            {
                selectedColumns.Add(index);
            }
            else
            {
                selectedColumns.Remove(index);
            }

            Excel.DataView[0].Row[index] = isSelected;
        }
    }
}
