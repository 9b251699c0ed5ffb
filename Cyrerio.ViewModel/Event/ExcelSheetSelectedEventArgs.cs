/*
 * Carries the name of the Excel sheet that was selected.
 */
using System;

namespace Cyrerio.ViewModel.Event
{
    public class ExcelSheetSelectedEventArgs : EventArgs
    {
        public ExcelSheetSelectedEventArgs(string sheetName)
        {
            this.SheetName = sheetName;
        }

        public string SheetName { get; }
    }
}
