// Stand-in for Microsoft.Office.Interop.Excel (Microsoft Excel, a host program): only the members Excel.Services calls.
// A Range is a block of cells on a Worksheet, addressed 1-based like Excel.
using System;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlCellType
    {
        xlCellTypeLastCell
    }

    public class Range
    {
        private readonly Worksheet _sheet;
        private readonly int _lastRow, _lastColumn;

        internal Range(Worksheet sheet, int row, int column, int lastRow = 0, int lastColumn = 0)
        {
            _sheet = sheet;
            Row = row;
            Column = column;
            _lastRow = lastRow;
            _lastColumn = lastColumn;
        }

        public int Row { get; }

        public int Column { get; }

        // The cell at (RowIndex, ColumnIndex), counted from this range's top-left cell.
        public object this[int RowIndex, int ColumnIndex] => new Range(_sheet, Row + RowIndex - 1, Column + ColumnIndex - 1);

        // Value of the range's top-left cell; dates and times come as numbers, as Excel's Value2 gives them.
        public object Value2
        {
            get
            {
                var value = _sheet.GetValue(Row, Column);
                if (value is DateTime date)
                    return date.ToOADate();
                if (value is TimeSpan time)
                    return time.TotalDays;
                return value;
            }
        }

        // The sheet's last used cell: xlCellTypeLastCell is the only type Excel.Services asks for.
        public Range SpecialCells(XlCellType Type)
        {
            return new Range(_sheet, _sheet.UsedRange._lastRow, _sheet.UsedRange._lastColumn);
        }
    }
}
