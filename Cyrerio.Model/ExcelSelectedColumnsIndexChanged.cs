/*
 * Pairs chosen column indexes with their cell text; DataSheetModel fills Contents position by
 * position from the cells in its RowIndex row.
 */
using System;

namespace Cyrerio.Model
{
    public class ExcelSelectedColumnsIndexChanged : EventArgs
    {
        /// <summary>
        /// Selected column Index
        /// </summary>
        public int[] ColumnsIndex { get; }

        public string[] Contents { get; }

        public ExcelSelectedColumnsIndexChanged(int[] columnsIndex, string[] contents)
        {
            ColumnsIndex = columnsIndex;
            Contents = contents;
        }
    }
}
