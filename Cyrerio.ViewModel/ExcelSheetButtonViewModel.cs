/*
 * Creates one selectable button per Excel sheet. A click raises SelectionChanged with the sheet
 * name, carried in ExcelSheetSelectionChangedEventArgs.
 */
using GalaSoft.MvvmLight.Command;
using System;

namespace Cyrerio.ViewModel
{
    public class ExcelSheetSelectionChangedEventArgs : EventArgs
    {
        public string SelectedSheetName { get; }

        public ExcelSheetSelectionChangedEventArgs(string selectedSheetName)
        {
            SelectedSheetName = selectedSheetName;
        }
    }

    public class ExcelSheetButtonViewModel : BaseMenuViewModel
    {
        public event EventHandler<ExcelSheetSelectionChangedEventArgs> SelectionChanged;

        public ExcelSheetButtonViewModel(string sheetName)
            : base(null)
        {
            Title = sheetName;
        }

        public RelayCommand OnClickCommand
        {
            get => new RelayCommand(() =>
            {
                // Clicking the sheet already selected raises nothing. IsSelected is not changed
                // here, so the subscriber has to update the selection.
                if (!IsSelected)
                {
                    SelectionChanged?.Invoke(this, new ExcelSheetSelectionChangedEventArgs(Title));
                }
            });
        }
    }
}
