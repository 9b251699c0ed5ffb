// Stand-in for Microsoft.Office.Interop.Excel (Microsoft Excel, a host program): only the members Excel.Services calls.
// A workbook holds the sheets read by Workbooks.Open; a worksheet holds its cell values, row by row.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    public interface _Workbook
    {
        void Close();
    }

    public class Workbook : _Workbook
    {
        private readonly Workbooks _owner;
        private List<Worksheet> _sheets;

        internal Workbook(Workbooks owner, List<Worksheet> sheets)
        {
            _owner = owner;
            _sheets = sheets;
        }

        public IEnumerable Worksheets => _sheets ?? throw new InvalidOperationException("The workbook is closed.");

        public void Close()
        {
            _sheets = null;
            _owner.OpenWorkbooks.Remove(this);
        }
    }

    public class Worksheet
    {
        private readonly List<object[]> _rows;

        internal Worksheet(string name, List<object[]> rows)
        {
            Name = name;
            _rows = rows;
            int lastRow = 1, lastColumn = 1;
            for (int r = 0; r < rows.Count; r++)
                for (int c = 0; c < rows[r].Length; c++)
                    if (rows[r][c] != null && !(rows[r][c] is string s && s.Length == 0))
                    {
                        lastRow = Math.Max(lastRow, r + 1);
                        lastColumn = Math.Max(lastColumn, c + 1);
                    }
            Cells = new Range(this, 1, 1);
            UsedRange = new Range(this, 1, 1, lastRow, lastColumn);
        }

        public string Name { get; }

        // Spans A1 to the last used cell.
        public Range UsedRange { get; }

        public Range Cells { get; }

        // 1-based; null outside the read data.
        internal object GetValue(int row, int column)
        {
            if (row < 1 || row > _rows.Count || column < 1 || column > _rows[row - 1].Length)
                return null;
            return _rows[row - 1][column - 1];
        }
    }
}
