/*
 * Immutable row range with both ends included.
 */
namespace Cyrerio.Model
{
    public struct ExcelDataRange
    {
        public ExcelDataRange(int startRowIndex, int endRowIndex)
        {
            StartRowIndex = startRowIndex;
            EndRowIndex = endRowIndex;
        }

        public int StartRowIndex { get; }

        public int EndRowIndex { get; }

        /// <summary>
        /// Both ends count, so rows 3 to 7 give 7 - 3 + 1 = 5.
        /// </summary>
        public int RangeCount => EndRowIndex - StartRowIndex + 1;
    }
}
