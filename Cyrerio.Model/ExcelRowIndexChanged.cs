/*
 * Carries the row index value just set on DataSheetModel.
 */
using System;

namespace Cyrerio.Model
{
    public class ExcelRowIndexChanged : EventArgs
    {
        public int RowIndex { get; }

        public ExcelRowIndexChanged(int rowIndex)
        {
            RowIndex = rowIndex;
        }
    }
}
