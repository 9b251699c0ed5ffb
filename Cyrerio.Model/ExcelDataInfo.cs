/*
 * Immutable summary of an import setup: reference row, sheet name, chosen column indexes, and
 * first and last data rows. The column array is held by reference, so its contents can still
 * change after construction.
 */
namespace Cyrerio.Model
{
    public struct ExcelDataInfo
    {
        public ExcelDataInfo(int standardRowIndex, string sheetName, int[] columnsIndex, int startRowIndex, int endRowIndex)
        {
            StandardRowIndex = standardRowIndex;
            SheetName = sheetName;
            ColumnsIndex = columnsIndex;
            StartRowIndex = startRowIndex;
            EndRowIndex = endRowIndex;
        }

        public int StandardRowIndex { get; }

        public string SheetName { get; }

        public int[] ColumnsIndex { get; }

        public int StartRowIndex { get; }

        public int EndRowIndex { get; }
    }
}
