// Stand-in for LinqToExcel (the LinqToExcel NuGet package): only the members Cyrerio.ViewModel's ExcelReader calls.
// A row read without a header is a list of cells, indexed from 0.
using System;
using System.Collections.Generic;

namespace LinqToExcel
{
    public class RowNoHeader : List<Cell>
    {
    }

    public class Cell
    {
        private readonly object _value;

        public Cell(object value)
        {
            _value = value;
        }

        // The cell's text, "" for an empty cell; this is what a DataRow stores for it.
        public override string ToString()
        {
            return Convert.ToString(_value) ?? string.Empty;
        }
    }
}
